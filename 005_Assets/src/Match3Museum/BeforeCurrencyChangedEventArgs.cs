/*
 * Carries the details of a pending wallet change: the currency pack, the wallet operation, a
 * source string and optional metadata. All of them are set once in the constructor and are
 * read-only afterwards.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public class BeforeCurrencyChangedEventArgs : EventArgs
    {
        public BeforeCurrencyChangedEventArgs(CurrencyPack currencyPack, PlayerWalletOperations  playerWalletOperation,
            string source, Dictionary<string, object> metaData = null)
        {
            CurrencyPack = currencyPack;
            PlayerWalletOperation = playerWalletOperation;
            Source = source;
            // Stays null when the caller omits metadata, so handlers must check before reading it.
            MetaData = metaData;
        }

        public CurrencyPack CurrencyPack { get; private set;}
        public PlayerWalletOperations PlayerWalletOperation { get; private set; }
        public string Source { get; private set; }
        public Dictionary<string, object> MetaData { get; private set; }
    }
}
