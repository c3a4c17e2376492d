/*
 * Exposes the scene's UI layer transforms and the three cameras, all assigned in the inspector. It
 * also parents UI objects without moving them into world space and toggles the connection-lost
 * indicator.
 */
using UnityEngine;

/// <summary>
/// The UI root of the scene; its transforms and cameras are set in the scene.
/// </summary>
public class UIRoot : MonoBehaviour, IUIRoot
{
    /// <summary>
    /// Each field must be assigned in the scene; an unassigned one makes its property or camera
    /// lookup return null.
    /// </summary>
    [SerializeField]
    private Transform _mainTransform;
    [SerializeField]
    private Transform _popupsTransform;
    [SerializeField]
    private Transform _topTransform;
    [SerializeField]
    private Transform _errorTransform;
    [SerializeField]
    private Transform _maskTransform;
    [SerializeField]
    private Transform _overlayTransform;
    [SerializeField]
    private GameObject _connectionLost;
    [SerializeField]
    private Camera _gameCamera;
    [SerializeField]
    private Camera _uiCamera;
    [SerializeField]
    private Camera _uiMaskCamera;

    public Transform MainTransform { get { return _mainTransform; } }
    public Transform PopupsTransform { get { return _popupsTransform; } }
    public Transform TopTransform { get { return _topTransform; } }
    public Transform ErrorTransform { get { return _errorTransform; } }
    public Transform MaskTransform { get { return _maskTransform; } }
    public Transform OverlayTransform { get { return _overlayTransform; } }

    public Camera GetCameraByTag(CameraTag tag)
    {
        switch (tag)
        {
            case CameraTag.Camera_Game:
                return _gameCamera;
            case CameraTag.Camera_UI:
                return _uiCamera;
            // Any tag other than Camera_Game or Camera_UI gets the mask camera.
            default:
                return _uiMaskCamera;
        }
    }

    public void Attach(Transform child, Transform parent)
    {
        // With worldPositionStays false, the child keeps its local position, rotation and scale
        // relative to the new parent, which UI prefabs need to lay out inside it.
        child.SetParent(parent, false);
    }

    public void SetConnectionLostState(bool isLost)
    {
        // True shows the indicator and false hides it.
        _connectionLost.SetActive(isLost);
    }
}
