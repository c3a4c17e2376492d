/*
 * Unity asset exposing one serialized background music entry for the gallery as a read-only
 * property.
 */
using Assets.scripts._ipml.Audio.Music;
using UnityEngine;

namespace Assets.scripts.Common.Gallery
{
    public class GalleryMusicConfig : ScriptableObject, IGalleryMusicConfig
    {
        [SerializeField]
        private BackgroundMusicInfo _music;

        public BackgroundMusicInfo Music 
        {
            get { return _music; }
        }
    }
}
