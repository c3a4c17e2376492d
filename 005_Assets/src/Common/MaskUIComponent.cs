/*
 * Wraps a SoftMaskScript whose alpha mask is a render texture that a camera draws into. The
 * component starts hidden and stretches to fill its parent. CreateTexture has to come before
 * AssignRTToCamera, otherwise the camera receives a null target and renders to the screen.
 */
using UnityEngine;
using UnityEngine.UI.Extensions;

namespace Common
{
    public class MaskUIComponent : MonoBehaviour, IMaskUIComponent
    {
        [SerializeField] private SoftMaskScript _mask;
        private RenderTexture _renderTargetTexture;

        public void Awake()
        {
            Hide();
        }

        public void Start()
        {
            RectTransform rectTransform = (RectTransform) transform;
            // With anchors spanning 0 to 1, a zero sizeDelta makes the rect exactly the size of
            // its parent.
            rectTransform.sizeDelta = Vector2.zero;
            rectTransform.anchorMax = Vector2.one;
            rectTransform.anchorMin = Vector2.zero;
        }

        public void SetParent(Transform inTransform)
        {
            // SetParent keeps the world transform by default, which can change the local scale, so
            // the old local scale is put back afterwards.
            Vector3 curScale = transform.localScale;
            transform.SetParent(inTransform);
            transform.localScale = curScale;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        public void CreateTexture(int textureWidth, int textureHeight)
        {
            // The texture is created once; later calls are ignored even if they pass different
            // sizes.
            if (_renderTargetTexture != null)
                return;

            // ARGB32 colour with a 24-bit depth buffer, and it becomes the mask's alpha source
            // straight away.
            _renderTargetTexture = new RenderTexture(textureWidth, textureHeight, 24, RenderTextureFormat.ARGB32);
            _mask.AlphaMask = _renderTargetTexture;
        }
        
        public void AssignRTToCamera(Camera cam)
        {
            cam.targetTexture = _renderTargetTexture;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }
        
        public void Hide()
        {
            gameObject.SetActive(false);
        }

        public void ShowShape(Vector3 point, TypeOfShape circle, int width, int height)
        {
        }
    }
}
