using TMPro;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The tip that lists a reward's items next to the button that asked for it.
    /// </summary>
    public class RewardTipsComponent : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI _itemsText;

        public void ShowReward(TipRewardFullInfo info, RectTransform target)
        {
            var text = string.Empty;
            foreach (var item in info.Items)
            {
                text += item.CurrencyType + " x" + item.Amount + "\n";
            }
            _itemsText.text = text;
            transform.position = target.position;
            gameObject.SetActive(true);
        }
    }
}
