/*
 * Gathers the separate currency counters of an old save into a single CurrencyPack stored as
 * "player_wallet", then deletes the old counter keys from the save and raises Done.
 * IsMigrationNeeded parses "player_wallet" with an empty default and treats an empty result as not
 * yet migrated.
 */
using System;
using System.Collections.Generic;
using WelriNex;
using Match3Museum;

namespace Common
{
    public class PlayerWalletMigrationCommand : ISaveMigrationCommand
    {
        private readonly IQuavinorLogger _logger;

        public PlayerWalletMigrationCommand(IQuavinorLogger logger)
        {
            _logger = logger;
        }

        public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

        public void Do(Dictionary<string, object> save)
        {
            var repository = new DataRepository();
            repository.SetRawDictionary(save);

            _logger.LogMessage("SaveMigrationSystem: Migration for player wallet started.", LoggerLevel.Warning, LoggerChannel.Game);

            var walletData = new CurrencyPack();
            // Each counter uses 0 as its default when its key is absent.
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Stars, ParseUtils.Parse("stars", save, 0)));
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Coins, ParseUtils.Parse("money", save, 0)));
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Snowflakes, ParseUtils.Parse("snowflake", save, 0)));
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Hearts, ParseUtils.Parse("hearts", save, 0)));
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Lives, ParseUtils.Parse("life", save, 0)));
            walletData.AddItem(new CurrencyItem(CurrencyItemType.DinoEggs, ParseUtils.Parse("dino_currency", save, 0)));
            // Both "life" and "extra_lives" become Lives items; how the two are combined is up to
            // CurrencyPack.AddItem.
            walletData.AddItem(new CurrencyItem(CurrencyItemType.Lives, ParseUtils.Parse("extra_lives", save, 0)));

            repository.Remove("player_wallet");
            // The cast picks the Put overload that takes an ISerializableToRepository.
            repository.Put("player_wallet", (Assets.scripts.Common.ISerializableToRepository)walletData);

            // The old keys are removed from the save dictionary itself, after their values were
            // read into the pack.
            save.Remove("stars");
            save.Remove("money");
            save.Remove("snowflake");
            save.Remove("hearts");
            save.Remove("life");
            save.Remove("dino_currency");
            save.Remove("extra_lives");

            OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
        }

        public bool IsMigrationNeeded(Dictionary<string, object> save)
        {
            var walletData = ParseUtils.Parse("player_wallet", save, new Dictionary<string, object>());
            // With the empty dictionary as default, a missing key and an empty wallet both report
            // that migration is needed.
            return walletData.Count == 0;
        }

        protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
        {
            var handler = Done;
            if (handler != null) handler(this, e);
        }
    }
}
