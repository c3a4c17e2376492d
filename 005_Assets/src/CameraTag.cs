/// <summary>
/// Cameras the UI root hands out by tag.
/// </summary>
public enum CameraTag
{
    Camera_Game,
    Camera_UI,
    Camera_UI_Mask
}
