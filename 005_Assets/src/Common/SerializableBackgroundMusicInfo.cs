/*
 * Exposes a key and a list of clip names through read-only overrides of the base music info,
 * backed by two private fields that Unity's serializer fills.
 */
namespace Common
{
    using System;
    using UnityEngine;

    [System.Serializable]
    public class SerializableBackgroundMusicInfo : BaseBackgroundMusicInfo
    {
        public override string Key
        {
            get
            {
                return _key;
            }
        }

        public override string[] ClipNames
        {
            get
            {
                return _clipNames;
            }
        }


        [SerializeField]
        private string _key;
        [SerializeField]
        private string[] _clipNames;
    }
}
