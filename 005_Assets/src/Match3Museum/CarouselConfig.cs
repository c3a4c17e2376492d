/*
 * Maps currency types to windows. GetWindowByCurrency scans the serialized units and returns the
 * window of the first unit whose currency matches, or Undefined when no unit matches. If a
 * currency appears more than once, the earliest entry wins.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
    public class CarouselConfig : ScriptableObject, ICarouselConfig
    {
        [SerializeField]
        private List<CarouselUnit> _units = new List<CarouselUnit>();

        public LogicAtomWindow GetWindowByCurrency(Common.CurrencyItemType itemType)
        {
            return !_units.Any(u => u.CurrencyItemType == itemType) ? LogicAtomWindow.Undefined : _units.FirstOrDefault(u => u.CurrencyItemType == itemType).LogicAtom;
        }
    }

    [System.Serializable]
    public class CarouselUnit
    {
        [SerializeField]
        private LogicAtomWindow _logicAtom;
        [SerializeField]
        private Common.CurrencyItemType _currencyItemType;

        public LogicAtomWindow LogicAtom => _logicAtom;

        public Common.CurrencyItemType CurrencyItemType => _currencyItemType;
    }
}
