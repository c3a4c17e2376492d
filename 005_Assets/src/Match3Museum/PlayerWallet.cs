/*
 * Holds one currency pack and changes it through Add, Spend and Reset, which all go through
 * Change. BeforeCurrencyChanged subscribers receive the requested pack in the event args; whatever
 * the args hold afterwards is applied, sent with CurrencyChanged, and saved when asked. The pack
 * is written into the save manager's repository when it collects data, and rebuilt from it when
 * the game state loads.
 */
using System;
using Assets.scripts.Common;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Keeps the player's currencies as one pack, saved under "player_wallet". A spend the wallet
    /// cannot cover is refused as a whole.
    /// </summary>
    public class PlayerWallet : IPlayerWallet
    {
        private const string SaveKey = "player_wallet";

        private readonly ISaveManager _saveManager;
        private CurrencyPack _currencies = new CurrencyPack();

        public PlayerWallet(ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _saveManager = saveManager;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        public event EventHandler<BeforeCurrencyChangedEventArgs> BeforeCurrencyChanged;
        public event EventHandler<CurrencyPack> CurrencyChanged;

        public int GetAmountByCurrency(CurrencyItemType currencyType)
        {
            return _currencies.GetCount(currencyType);
        }

        public bool CanSpend(CurrencyPack currencyPack)
        {
            return _currencies.IsEnoughFor(currencyPack);
        }

        public void Add(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false)
        {
            Change(currencyPack, PlayerWalletOperations.Add, diffMetaData, isSaveNeeded);
        }

        public void Spend(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false)
        {
            // Example: spending 900 coins with 500 held is dropped whole, with no partial spend,
            // no events and no save.
            if (!CanSpend(currencyPack))
            {
                return;
            }
            Change(currencyPack, PlayerWalletOperations.Spend, diffMetaData, isSaveNeeded);
        }

        public void Reset(CurrencyPack currencyPack, CurrencyDiffMetaData diffMetaData = null, bool isSaveNeeded = false)
        {
            Change(currencyPack, PlayerWalletOperations.Reset, diffMetaData, isSaveNeeded);
        }

        private void Change(CurrencyPack currencyPack, PlayerWalletOperations operation, CurrencyDiffMetaData diffMetaData, bool isSaveNeeded)
        {
            // A null meta data falls back to the default source and meta data.
            diffMetaData = diffMetaData ?? CurrencyDiffMetaData.Default;
            var args = new BeforeCurrencyChangedEventArgs(CurrencyPack.FromAnotherPack(currencyPack), operation, diffMetaData.Source, diffMetaData.MetaData);
            BeforeCurrencyChanged?.Invoke(this, args);
            // The pack applied is the one read back from the args after the handlers ran, not the
            // caller's argument.
            var pack = args.CurrencyPack;
            // A pack left empty, for example by a handler, changes nothing, raises no
            // CurrencyChanged and does not save.
            if (pack.Items.Count == 0)
            {
                return;
            }

            switch (operation)
            {
                case PlayerWalletOperations.Add:
                    _currencies.AppendPack(pack);
                    break;
                case PlayerWalletOperations.Spend:
                    _currencies.SubstrackPack(pack);
                    break;
                case PlayerWalletOperations.Reset:
                    // Only the currencies listed in the pack are passed to ResetItem, one at a
                    // time.
                    foreach (var item in pack)
                    {
                        _currencies.ResetItem(CurrencyItem.FromAnotherItem(item));
                    }
                    break;
            }

            CurrencyChanged?.Invoke(this, pack);
            if (isSaveNeeded)
            {
                // Saves without the consistency read-back and keeps the backup copy (see
                // SaveManager.Write).
                _saveManager.Save(false, false);
            }
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.Put(SaveKey, (ISerializableToRepository)_currencies);
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // A fresh pack replaces the old one before reading, so amounts from before the load do
            // not carry over.
            _currencies = new CurrencyPack();
            _currencies.DeSerialize(e.SomeObject.GetNestedRepository(SaveKey));
        }
    }
}
