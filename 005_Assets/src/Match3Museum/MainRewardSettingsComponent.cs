/*
 * Exposes a currency type and a fly-animation flag, both set in the inspector and read-only in
 * code, so reward objects can be matched by currency type.
 */
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class MainRewardSettingsComponent : MonoBehaviour
    {
        [SerializeField]
        private CurrencyItemType _currencyItemType;

        [SerializeField]
        private bool _hasFlyAnimation;

        public CurrencyItemType ItemType => _currencyItemType;

        public bool HasFlyAnimation => _hasFlyAnimation;
    }
}
