/*
 * Declares one energy currency with its CurrencyItemType and unlimited counterpart, a countdown to
 * the next unit, refilling and an enabled flag. Unlimited energy is added, extended, removed and
 * queried per string source. Events report timer changes, changes in enabled and unlimited state,
 * and decrements with an int.
 */
using System;
using Common;

namespace Match3Museum
{
    public interface IEnergyManager : IRewardHandler
    {
        event EventHandler<EventArgsGeneric<TimeSpan>> TimerChanged;
        event EventHandler UnlimitedEnergyTimerChanged;
        event EventHandler EnabledStateChanged;
        event EventHandler<EventArgsGeneric<int>> EnergyDecremented;

        CurrencyItemType Currency { get; }
        CurrencyItemType UnlimitedCurrency { get; }
        
        TimeSpan TimeBeforeNextEnergy { get; }
        TimeSpan UnlimitedEnergyTimeLeft { get; }

        void RefillEnergy();

        bool IsEnabled { get; }

        event EventHandler<EventArgsGeneric<bool>> UnlimitedEnergyStatusChanged;
        bool UnlimitedEnergyStatus { get; }
        void AddUnlimitedEnergy(string source, long seconds = 0);
        void RemoveUnlimitedEnergy(string source);
        void AddUnlimitedEnergyTime(string source, long seconds);
        /// <summary>
        /// The nullable result allows a third answer for a source besides true and false.
        /// </summary>
        bool? GetUnlimitedEnergyStatus(string source);
    }
}
