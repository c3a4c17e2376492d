/*
 * Shows reward entries on a win window: AddMode records a currency and shows each configured entry
 * whose currency has been recorded so far, and SetValue fills the matching entry's amount and
 * multiplier labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
    public class AdditionalRewardWinWindowAnimationView : MonoBehaviour
    {
        [SerializeField]
        private List<AdditionalRewardInfoWithAmount>
            _additionalRewardInfoWithAmountList;

        private List<Common.CurrencyItemType> _currencyItemTypesList = new List<Common.CurrencyItemType>(); 
        
        public void AddMode(Common.CurrencyItemType currencyItemType)
        {
            _currencyItemTypesList.Add(currencyItemType);
            foreach (var rewardInfo in _additionalRewardInfoWithAmountList)
            {
                rewardInfo.ObjectToShow.SetActive(_currencyItemTypesList.Contains(rewardInfo.Currency));
            }
        }
        
        public void SetValue(Common.CurrencyItemType currencyItemType, int amount, int multiplier = 1, bool hide = false)
        {
            // First throws if no configured entry has this currency.
            var rewardInfo = _additionalRewardInfoWithAmountList.First(t => t.Currency == currencyItemType);
            if (rewardInfo.Multiplier != null)
            {
                // Cleared first so an earlier multiplier label doesn't linger.
                rewardInfo.Multiplier.text = String.Empty;
            }

            // A zero amount without hide still shows "0".
            if (amount == 0 && hide == true)
            {
                rewardInfo.ObjectToShow.SetActive(false);
            }
            else 
            {
                // Amount 30 with multiplier 3 shows 10 and "x3"; integer division makes 31 show 10
                // too.
                int amountWithoutMultiple = multiplier <= 1 ? amount : amount / multiplier;
                rewardInfo.Text.text = amountWithoutMultiple.ToString();
                if (multiplier > 1 && rewardInfo.Multiplier != null)
                {
                    rewardInfo.Multiplier.text = "x" + multiplier;
                }
            }
        }
    }
}
