/*
 * Button visual with settable text and active state, raising OnClick.
 */
using System;

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public interface IPictureButtonVisual
    {
        event EventHandler OnClick;

        void SetText(string text);
        void SetActive(bool active);
    }
}
