/*
 * Shows progress by setting a serialized Image's fillAmount, which Unity clamps to the range 0 to
 * 1.
 */
namespace Match3Museum
{
    #region Using Directives

    using UnityEngine;
    using UnityEngine.UI;

    #endregion

    public class ProgressBarUI : MonoBehaviour
    {
        [SerializeField] private Image _image;

        public void SetProgress(float progress)
        {
            _image.fillAmount = progress;
        }
    }
}
