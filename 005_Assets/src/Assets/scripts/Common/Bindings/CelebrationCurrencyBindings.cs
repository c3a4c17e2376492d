/*
 * Keeps an in-memory map from celebration type to currency item type, and adding a type that is
 * already bound replaces its currency.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;

namespace Assets.scripts.Common.Bindings
{
    public class CelebrationCurrencyBindings: ICelebrationCurrencyBindings
    {
        private readonly Dictionary<CelebrationTypeInfo, CurrencyItemType> _currentBindings = 
            new Dictionary<CelebrationTypeInfo, CurrencyItemType>(); 

        public CurrencyItemType GetCurrencyByCelebrationTypeInfo(CelebrationTypeInfo celebrationTypeInfo)
        {
            if (_currentBindings.ContainsKey(celebrationTypeInfo))
            {
                return _currentBindings[celebrationTypeInfo];
            }
            
            // Unbound celebration types fall back to Unknown instead of throwing
            // KeyNotFoundException, so callers should check for Unknown.
            return CurrencyItemType.Unknown;
        }

        public void AddCelebrationCurrency(CelebrationTypeInfo celebrationTypeInfo, CurrencyItemType itemType)
        {
            _currentBindings[celebrationTypeInfo] = itemType;
        }
    }
}
