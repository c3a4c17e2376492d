/*
 * A read-only pairing, set in the inspector, of a chest type with two scene objects that are shown
 * or hidden together when that type is chosen.
 */
using UnityEngine;

namespace Match3Museum
{
    [System.Serializable]
    public struct ChestVisualBinding
    {
        [SerializeField] private GalleryM3ChestTypes _chest;
        [SerializeField] private GameObject _gameObject;
        [SerializeField] private GameObject _gameObjectSecondary;

        public GameObject GameObject => _gameObject;
        public GameObject GameObjectSecondary => _gameObjectSecondary;
        public GalleryM3ChestTypes Chest => _chest;
    }
}
