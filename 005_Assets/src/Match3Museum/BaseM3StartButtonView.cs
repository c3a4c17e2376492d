using TMPro;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The start button's view: the level it starts.
    /// </summary>
    public class BaseM3StartButtonView : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _levelText;

        public void SetLevel(string level)
        {
            _levelText.text = level;
        }
    }
}
