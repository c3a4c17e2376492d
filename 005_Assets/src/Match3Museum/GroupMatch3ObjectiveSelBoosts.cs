/*
 * Small view component that exposes its GameObject and lets callers set a sprite, a text string
 * and a text colour on an Image and a Text assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    public class GroupMatch3ObjectiveSelBoosts : 
        MonoBehaviour,
        IGroupMatch3ObjectiveSelBoosts
    {
        [SerializeField]
        private Image _image;

        [SerializeField]
        private Text _text;

        public GameObject GameObject => this.gameObject;

        public void SetImage(
            Sprite sprite)
        {
            this._image.sprite = sprite;
            // Marks the image dirty so the new sprite is rebuilt and redrawn.
            this._image.SetAllDirty();
        }

        public void SetText(
            string text)
        {
            this._text.text = text;
        }

        public void SetTextColor(
            Color color)
        {
            this._text.color = color;
        }
    }
}
