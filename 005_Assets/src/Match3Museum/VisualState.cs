/*
 * Serializable pair of a named state and the game object that shows it, set in the inspector and
 * exposed read-only.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    [Serializable] public class VisualState
    {
        [SerializeField]
        private GameObject _gameObject;
        [SerializeField]
        private string _name;

        public GameObject GameObject
        {
            get { return _gameObject; }
        }
        public string Name
        {
            get { return _name; }
        }
    }
}
