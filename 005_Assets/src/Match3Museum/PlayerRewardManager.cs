/*
 * Intercepts currency being added to the wallet and diverts each item to the first reward handler
 * that accepts it. The handlers are checked in the order they are added in the constructor. An
 * accepted item is removed from the pending pack, so the wallet does not also add it. Items that
 * no handler accepts stay in the pack.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using UnityEngine;
using Common;

namespace Match3Museum
{
    public class PlayerRewardManager : IPlayerRewardManager
    {
        private readonly List<IRewardHandler> _rewardHandlersList = new List<IRewardHandler>();

        public PlayerRewardManager(IPlayerWallet playerWallet, IPlayerInteractiveRewardHandler playerInteractiveRewardHandler, IPlayerInventory playerInventory,
            IEnergiesManager energyManager, IShopManager shopManager, ICharactersCustomizationManager customizationManager,
            IPlayerGalleryPicturesRewardHandler galleryPicturesRewardHandler, IPlayerGalleryChestRewardHandler playerGalleryChestRewardHandler,
            ISpinRewardHandler spinRewardHandler)
        {
            // This order decides priority. When more than one handler accepts a currency, only the
            // earliest one receives it.
            _rewardHandlersList.Add(playerInteractiveRewardHandler);
            _rewardHandlersList.Add(playerInventory);
            _rewardHandlersList.Add(energyManager);
            _rewardHandlersList.Add(shopManager);
            _rewardHandlersList.Add(customizationManager);
            _rewardHandlersList.Add(galleryPicturesRewardHandler);
            _rewardHandlersList.Add(playerGalleryChestRewardHandler);
            _rewardHandlersList.Add(spinRewardHandler);

            // Subscribing to the before-change event lets this class edit the pack before the
            // wallet applies it.
            playerWallet.BeforeCurrencyChanged += PlayerWalletOnBeforeCurrencyChanged;
        }

        private void PlayerWalletOnBeforeCurrencyChanged(object sender, BeforeCurrencyChangedEventArgs args)
        {
            // Spending and other operations pass through untouched.
            if (args.PlayerWalletOperation != PlayerWalletOperations.Add)
            {
                return;
            }

            // Items are removed from `args.CurrencyPack`, not from `pack`, which is the sequence
            // being enumerated.
            var pack = CurrencyPack.FromAnotherPack(args.CurrencyPack);
            foreach (var item in pack)
            {
                foreach (var rewardHandler in _rewardHandlersList)
                {
                    if (rewardHandler.CanAddReward(item))
                    {
                        rewardHandler.AddReward(item, args.Source);
                        args.CurrencyPack.RemoveItem(item.CurrencyType);
                        // Stops after the first accepting handler, so each item is handed out at
                        // most once.
                        break;
                    }
                }
            }
        }
    }
}
