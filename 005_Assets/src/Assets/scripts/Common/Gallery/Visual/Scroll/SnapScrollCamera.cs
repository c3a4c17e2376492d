/*
 * Exposes the world position of a camera holder as a read-write property, along with the
 * inspector-assigned Camera component that the snap scroll controller moves and hands out.
 */
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public class SnapScrollCamera : MonoBehaviour
    {
        [SerializeField]
        private UnityEngine.Camera _camera;

        public Vector3 Position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public UnityEngine.Camera Camera
        {
            get { return _camera; }
        }
    }
}
