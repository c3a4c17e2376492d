/*
 * Scene marker component that stores a museum location set in the inspector.
 */
using UnityEngine;

namespace Match3Museum
{
    public class GhostPoint : MonoBehaviour
    {

        [SerializeField]
		public MuseumLocation location;
	}
}
