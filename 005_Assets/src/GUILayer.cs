/// <summary>
/// Ordered from the back of the screen to the front.
/// </summary>
public enum GUILayer
{
    Windows,
    Popups,
    TopWindows,
    FadeLayer,
    Error
}
