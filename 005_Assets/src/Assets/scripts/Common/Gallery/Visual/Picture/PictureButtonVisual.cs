/*
 * Wraps a UI button and a TextMeshPro label. Awake subscribes once to the button's click and
 * re-raises it as OnClick with this component as sender. SetText changes the label, and SetActive
 * shows or hides the whole object.
 */
#region using directives

using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public class PictureButtonVisual : MonoBehaviour, IPictureButtonVisual
    {
        public event EventHandler OnClick;

        [SerializeField]
        private Button _button;
        [SerializeField]
        private TextMeshProUGUI _textMeshPro;

        private void Awake()
        {
            _button.onClick.AddListener(() => { OnClick?.Invoke(this, EventArgs.Empty); });
        }

        public void SetText(string text)
        {
            _textMeshPro.text = text;
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
