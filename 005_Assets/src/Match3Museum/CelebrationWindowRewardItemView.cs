using Match3;
using TMPro;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// One reward of an event window: its amount.
    /// </summary>
    public class CelebrationWindowRewardItemView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI _amount;

        public void Init(CelebrationRewardInfo rewardInfo)
        {
            _amount.text = rewardInfo.Reward.Amount.ToString();
        }
    }
}
