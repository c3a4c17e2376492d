using System;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The window of a won level: the coins the level pays fly from the reward to the total; continue
    /// closes it.
    /// </summary>
    public class WinWindow : MonoBehaviour
    {
        [SerializeField] private Transform _rewardParent;
        [SerializeField] private Transform _totalParent;
        [SerializeField] private Text _reward;
        [SerializeField] private Text _total;
        [SerializeField] private Button _continueButton;

        public event EventHandler Continue;

        public Transform RewardParent => _rewardParent;

        public Transform TotalParent => _totalParent;

        private void Awake()
        {
            _continueButton.onClick.AddListener(() => Continue?.Invoke(this, EventArgs.Empty));
        }

        public void SetReward(int amount)
        {
            _reward.text = amount.ToString();
        }

        public void SetTotal(int amount)
        {
            _total.text = amount.ToString();
        }
    }
}
