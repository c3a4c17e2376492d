/*
 * Serializable room entry that pairs a picture description with an execute block name; getter-only
 * properties let other code read these fields but not assign them.
 */
using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
    [Serializable]
    public class RoomData
    {
        [SerializeField] private PictureDescription _pictureDescription;
        [SerializeField] private string _executeBlockName;

        public PictureDescription PictureDescription { get { return _pictureDescription; } }
        public string ExecuteBlockName { get { return _executeBlockName; } }
    }
}
