using System;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// The player's currencies. BeforeCurrencyChanged may take items out of the pack before the
    /// wallet applies it.
    /// </summary>
    public interface IPlayerWallet
    {
        event EventHandler<BeforeCurrencyChangedEventArgs> BeforeCurrencyChanged;
        event EventHandler<CurrencyPack> CurrencyChanged;

        int GetAmountByCurrency(CurrencyItemType currencyType);

        bool CanSpend(CurrencyPack currencyPack);

        void Add(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false);

        void Spend(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false);

        void Reset(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false);
    }
}
