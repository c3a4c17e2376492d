/*
 * A UI shape that can be moved and resized, and that puts back on disable the size it had before
 * its most recent SetSize.
 */
using UnityEngine;

namespace Common
{
    public class MaskShape : MonoBehaviour, IMaskShape
    {
        [SerializeField] private TypeOfShape _typeOfShape;
        /// <summary>
        /// Static, so this counter is shared by all instances and goes up on every enable of any of
        /// them.
        /// </summary>
        private static int _id = 0;
        private RectTransform _rectTransform;
        private Vector2 _lastSize = Vector2.zero;
        public GameObject GameObject => gameObject;

        public TypeOfShape TypeOfShape => _typeOfShape;

        public void SetPosition(Vector3 pos)
        {
            gameObject.transform.position = pos;
        }

        public void SetSize(int width, int height)
        {
            // Only the previous size is kept: from 100, SetSize(200) and then SetSize(300) leave
            // _lastSize at 200, which OnDisable puts back.
            _lastSize = _rectTransform.sizeDelta;
            _rectTransform.sizeDelta = new Vector2(width, height);
        }

        private void OnEnable()
        {
            ++_id;
            // SetSize depends on this cast, so calling it before the first enable would find
            // _rectTransform null.
            _rectTransform = (RectTransform) transform;
            _lastSize = _rectTransform.sizeDelta;
        }
        private void OnDisable()
        {
            _rectTransform.sizeDelta = _lastSize;
        }
    }
    
}
