using UnityEngine;

/// <summary>
/// The scene's UI root: the transforms the GUI layers and overlays live under, and the cameras.
/// </summary>
public interface IUIRoot
{
    Transform MainTransform { get; }
    Transform PopupsTransform { get; }
    Transform TopTransform { get; }
    Transform ErrorTransform { get; }
    Transform MaskTransform { get; }
    Transform OverlayTransform { get; }

    Camera GetCameraByTag(CameraTag tag);

    void Attach(Transform child, Transform parent);

    void SetConnectionLostState(bool isLost);
}
