/*
 * Each time the component is enabled, including in edit mode, the parent button's target graphic
 * is set to the linked child image; with no parent button assigned, nothing happens.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts.UI
{
    [ExecuteInEditMode]
    public class LinkedButtonChildImageComponent : MonoBehaviour
    {
        [SerializeField] private Image _image;
        [SerializeField] private Button _parentButton;

        void OnEnable()
        {
            if(_parentButton != null)
            {
                _parentButton.targetGraphic = _image;
            }
        }
    }
}
