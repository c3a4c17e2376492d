/*
 * Enums for showing, hiding or replacing a display, fading by alpha or color, and fullscreen
 * switching.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Fungus
{
    public enum DisplayType
    {
        None,
        Show,
        Hide,
        Replace,
        MoveToFront
    }

    public enum FadeMode
    {
        Alpha,
        Color
    }

    public enum FullscreenMode
    {
        Toggle,
        Fullscreen,
        Windowed
    }
}
