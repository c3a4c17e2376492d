/*
 * Turns a currency reward whose configured check type is GalleryChest into gallery picture pieces
 * plus a queued chest-opening window. AddReward first checks CanAddReward, then looks up the chest
 * entry for the currency and adds that many random free pieces on the current floor. It then
 * builds a pooled window scenario that carries the chest type and the collected pieces. The
 * scenario goes into the scenarios queue rather than opening directly, so it runs only when the
 * queue allows.
 */
namespace Match3Museum
{
    using System;
    using System.Collections.Generic;
    using Assets.scripts.Common.Gallery;
    using Assets.scripts.Common.Gallery.Configs;
    using Assets.scripts.Common.Scenarios.Global;
    using Assets.scripts.Common.Scenarios.Global.Conditions;
    using Assets.scripts.Common.Scenarios.Global.Priority;
    using Assets.scripts.Common.Scenarios.Global.Scenarios;
    using Assets.scripts.Common.States.Narrative;
    using Common;

    public class PlayerGalleryChestRewardHandler : IPlayerGalleryChestRewardHandler
    {
        private readonly ICurrencyConfig _currencyConfig;
        private readonly IGalleryChestConfig _galleryChestConfig;
        private readonly IPoolManager _poolManager;
        private readonly IPlayerGalleryPicturesController _playerGalleryPicturesController;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IScenariosQueue _scenariosQueue;

        public PlayerGalleryChestRewardHandler(ICurrencyConfig currencyConfig, IGalleryChestConfig galleryChestConfig,
            IPoolManager poolManager, IPlayerGalleryPicturesController playerGalleryPicturesController,
            IGalleryFloorHolder floorHolder, IScenariosQueue scenariosQueue)
        {
            this._currencyConfig = currencyConfig;
            this._galleryChestConfig = galleryChestConfig;
            this._poolManager = poolManager;
            this._playerGalleryPicturesController = playerGalleryPicturesController;
            this._floorHolder = floorHolder;
            this._scenariosQueue = scenariosQueue;
        }

        public void AddReward(CurrencyItem currencyItem, string source = "")
        {
            // Items whose check type is not GalleryChest change nothing: no pieces are added and
            // nothing is queued.
            if (!CanAddReward(currencyItem))
            {
                return;
            }

            var chestInfo = this._galleryChestConfig.GetChestTypeByCurrency(currencyItem.CurrencyType);
            // Pieces are granted here, before any window opens, so the reward does not depend on
            // when the queued window is shown. The returned pieces are handed to the window as a
            // parameter.
            var freePieces = this._playerGalleryPicturesController.AddRandomFreePieces(this._floorHolder.CurrentFloor, chestInfo.PiecesAmount);
            var scenario = this._poolManager.Create<ShowWindowScenario>(LogicAtomWindow.OPEN_CHEST_WINDOW, new Dictionary<TypeOfParam, object>
            {
                [TypeOfParam.ChestType] = chestInfo.GalleryM3Chest,
                [TypeOfParam.CollectedGalleryPicturePieces] = freePieces
            }, true);

            // The scenario is bundled with three conditions (gallery narrative state,
            // NoMatch3Condition and the HUD as top window) and with Level1 priority, which the
            // queue uses to decide when to run it.
            this._scenariosQueue.AddScenario(new ExtendedScenario(scenario,
                new MultiplePopupCondition(new List<IScenarioCondition>
                {
                    this._poolManager.Create<Assets.scripts.Common.Scenarios.Global.Conditions.NarrativeStateCondition>(NarrativeStateTypes.Gallery),
                    this._poolManager.Create<NoMatch3Condition>(),
                    this._poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD)
                }), new ScenarioPriority(UIQueuePriority.Level1)));
        }

        public bool CanAddReward(CurrencyItem currencyItem)
        {
            // Only the currency type's config description decides eligibility; the item's amount
            // is not considered.
            var description = this._currencyConfig.GetCurrencyDescription(currencyItem.CurrencyType.Type);
            return description.CheckType == CurrencyCheckType.GalleryChest;
        }
    }
}
