using System;
using Common;

namespace Assets.scripts.Common.Rewards
{
    /// <summary>
    /// Reward multipliers per currency type. MultiplierChanged carries the type and whether a
    /// multiplier is present.
    /// </summary>
    public interface IRewardsMultiplierManager
    {
        event EventHandler<EventArgsGeneric<CurrencyItemType, bool>> MultiplierChanged;

        void AddMultiplier(CurrencyItemType currencyItemType, int multiplier); //Тип акции/бустера задаёт множитель
        void RemoveMultiplier(CurrencyItemType currencyItemType); 
        bool HasMultiplier(CurrencyItemType currencyItemType); //Есть ли буст на данную валюту
        int GetMultiplier(CurrencyItemType currencyItemType); //Множитель буста на валюту
        /// <summary>
        /// The value that applies when a currency has no multiplier.
        /// </summary>
        int GetDefaultMultiplier();
    }
}
