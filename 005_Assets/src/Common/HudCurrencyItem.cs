/*
 * A serializable plain class that pairs a HUD label with an icon; callers push text and sprites
 * into it, and UpdateVisual sets both at once by reusing UpdateText.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    [System.Serializable]
    public class HudCurrencyItem
    {
        [SerializeField] private Text _label;
        [SerializeField] private Image _icon;

        public void UpdateVisual(string text, Sprite icon)
        {
            UpdateText(text);
            _icon.sprite = icon;
        }

        public void UpdateText(string text)
        {
            _label.text = text;
        }

        public void SetLabelEnabled(bool enabled)
        {
            _label.enabled = enabled;
        }
    }
}
