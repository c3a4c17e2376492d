/*
 * Keeps a list of carousel overrides, each a CarouselModel wrapping a CarouselInfo with its own
 * active and shown flags, and hands out the info of the first active, not yet shown override for a
 * currency while the manager itself is active. Shown flags are written to the repository under
 * each override's tag string when the save manager is about to save, and read back when the game
 * state is loaded from the repository. Only overrides created before that load get their flags
 * restored. Marking an override as shown grants its reward list to the player wallet once and then
 * saves.
 */
namespace Assets.scripts.Common.Carousel
{
    using System.Collections.Generic;
    using System.Linq;
    using global::Common;
    using Match3Museum;
    using UnityEngine;

    public class CarouselManager : ICarouselManager
    {
        /// <summary>
        /// CreateOverride rejects duplicates by comparing the whole CarouselInfo, while every other
        /// lookup matches on Tag and takes the first model in insertion order.
        /// </summary>
        private readonly List<CarouselModel> _overrides = new List<CarouselModel>();
        private readonly ISaveManager _saveManager;
        private readonly IPlayerWallet _playerWallet;

        /// <summary>
        /// Starts false, so until Activate is called GetOverriddenCarouselInfoByCurrency returns
        /// null whatever overrides exist.
        /// </summary>
        private bool _isActive;

        public CarouselManager(IGameInitializator gameInitializator, ISaveManager saveManager, IPlayerWallet playerWallet)
        {
            _saveManager = saveManager;
            _playerWallet = playerWallet;
            _saveManager.BeforeSavingToRepository += HandleBeforeSaving;
            gameInitializator.UpdateGameStateFromRepository += HandleUpdateGameState;
        }

        private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            foreach (var o in _overrides)
            {
                e.SomeObject.Put(o.Info.Tag.ToString(), o.IsShown);
            }
        }

        private void HandleUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            foreach (var o in _overrides)
            {
                // A tag with no saved entry falls back to false, so that override counts as not
                // yet shown.
                o.SetIsShown(e.SomeObject.Get(o.Info.Tag.ToString(), false));
            }
        }

        public void Activate()
        {
            _isActive = true;
        }

        public void Deactivate()
        {
            _isActive = false;
        }

        public void CreateOverride(CarouselInfo carousel)
        {
            if (_overrides.Any(o => o.Info == carousel))
            {
                Debug.LogError("Carousel manager already contains override: " + carousel.Window);
                return;
            }

            _overrides.Add(new CarouselModel(carousel));
        }

        public void ActivateOverride(Tag carousel)
        {
            var model = _overrides.FirstOrDefault(o => o.Info.Tag == carousel);
            if (model == null)
            {
                Debug.LogError("Carousel manager does not contain override: " + carousel);
                return;
            }

            model.Activate();
        }

        public void DeactivateOverride(Tag carousel)
        {
            // Unlike ActivateOverride, an unknown tag is not logged here; it simply matches
            // nothing, and every override with that tag is deactivated.
            foreach (var model in _overrides.Where(o => o.Info.Tag == carousel).ToArray())
            {
                model.Deactivate();
            }
        }

        public void ResetCarousel(Tag tag)
        {
            var model = _overrides.FirstOrDefault(o => o.Info.Tag == tag);
            if (model == null)
            {
                Debug.LogError("Carousel manager does not contain override: " + tag);
                return;
            }

            // Saving at once persists the cleared flag, so the carousel can be shown and rewarded
            // again.
            model.SetIsShown(false);
            _saveManager.Save();
        }

        public void MarkAsShown(Tag carousel)
        {
            var model = _overrides.FirstOrDefault(o => o.Info.Tag == carousel);
            if (model == null)
            {
                Debug.LogError("Carousel manager does not contain override: " + carousel);
                return;
            }

            // Returning here keeps the reward from being granted a second time.
            if (model.IsShown)
            {
                return;
            }

            // The flag is set before the wallet call and the save, so the saved state already
            // records it; for a tag named Foo the metadata label would be "Foo_carousel_rewards".
            model.SetIsShown(true);
            _playerWallet.Add(CurrencyPack.FromItems(model.Info.RewardList),
                              new CurrencyDiffMetaData(model.Info.Tag + "_carousel_rewards"));
            _saveManager.Save();
        }

        public CarouselInfo GetOverriddenCarouselInfoByCurrency(CurrencyItemType currencyType)
        {
            if (!_isActive)
            {
                return null;
            }

            // Requires the override to be active and not yet shown, and returns the first match in
            // creation order.
            var model = _overrides.FirstOrDefault(o => o.Active && !o.IsShown && o.Info.CurrencyType == currencyType);
            return model == null ? null : model.Info;
        }
    }
}
