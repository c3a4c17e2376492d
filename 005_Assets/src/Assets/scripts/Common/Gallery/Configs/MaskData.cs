using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
    /// <summary>
    /// One entry of the masks config: the names of the mask layers a picture with this id uses.
    /// </summary>
    [Serializable]
    public class MaskData
    {
        [SerializeField] private string _id;
        [SerializeField] private List<string> _names = new List<string>();

        public string ID { get { return _id; } }
        public List<string> Names { get { return _names; } }
    }
}
