/*
 * Extends the currency-to-object pairing with two UI Text references, one for an amount and one
 * for a multiplier label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    [Serializable]
    public class AdditionalRewardInfoWithAmount : AdditionalRewardInfo
    {
        [SerializeField]
        private Text _text;
        [SerializeField]
        private Text _multiplier;

        public Text Text
        {
            get { return _text; }
        }

        public Text Multiplier
        {
            get { return _multiplier; }
        }
    }
}
