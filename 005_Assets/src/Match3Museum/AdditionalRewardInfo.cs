/*
 * Serializable pairing of a currency type with the scene object that represents it, set in the
 * inspector and exposed read-only.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    [Serializable]
    public class AdditionalRewardInfo
    {
        [SerializeField] private Common.CurrencyItemType _currency;
        [SerializeField] private GameObject _objectToShow;

        public Common.CurrencyItemType Currency
        {
            get { return _currency; }
        }

        public GameObject ObjectToShow
        {
            get { return _objectToShow;  }
        }
    }
}
