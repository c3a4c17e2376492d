/*
 * On levels loaded from the BonusValentine chain, places two cupid visuals on the field at the
 * start of each meta game and turns booster use into heart-spawning work. BeforeLevelLoaded sets
 * the bonus flag that MetaGameStarted later reads, so a level has to be loaded before its game
 * starts for the cupids to appear. Bomb explosions and lightning boosters look up a reward count
 * in the config and queue a SpawnObjectsValentineWorker on a randomly chosen cupid still in play.
 * A cupid whose slot is hidden is hidden itself and dropped from the list, and just before the
 * game finishes the list is cleared and the booster subscriptions are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using Match3;
using UnityEngine;
using Match3Museum;
using GameResultType = Match3.GameResultType;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public class CupidMechanics : ICupidMechanics
    {
        private readonly IBombHandler _bombHandler;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IResourcesManager _resourcesManager;
        private readonly ILightningHandler _lightningHandler;
        private readonly ISlotsManager _slotsManager;
        private readonly ILevelConfig _levelConfig;
        private readonly ILevelDownloadingManager _downloadingManager;
        private readonly IWorkersManager _workersManager;
        private readonly IPoolManager _poolManager;

        private readonly IBonusMechanicsConfig _bonusMechanicsConfig;

        private bool _isBonusLevel;

        /// <summary>
        /// Cupids still on the field. HandleBoosterDestroyed picks its spawn origin from here, so
        /// once the list is empty no hearts are spawned.
        /// </summary>
        private List<ICupidItemVisual> _slotsWithCupid = new List<ICupidItemVisual>();

        public CupidMechanics
        (IBombHandler bombHandler, IMatch3LevelManager levelManager, ILightningHandler lightningHandler,
            IResourcesManager resourcesManager, ISlotsManager slotsManager,
            ILevelConfig levelConfig, ILevelDownloadingManager downloadingManager, IWorkersManager workersManager, IPoolManager poolManager)
        {
            _bombHandler = bombHandler;
            _levelManager = levelManager;
            _lightningHandler = lightningHandler;
            _resourcesManager = resourcesManager;
            _slotsManager = slotsManager;
            _levelConfig = levelConfig;
            _downloadingManager = downloadingManager;
            _workersManager = workersManager;
            _poolManager = poolManager;
            // Reward amounts come from a config asset that is loaded once, from a fixed Resources
            // path.
            _bonusMechanicsConfig = Resources.Load<BonusMechanicsConfig>
                ("Match3/configs/ValentineMechanicsConfig");
            // These two subscriptions last for the instance's lifetime; the per-game subscriptions
            // are added in DoOnMetaGameStarted and removed in DoOnBeforeMetaGameFinished.
            _levelManager.MetaGameStarted += DoOnMetaGameStarted;
            _downloadingManager.BeforeLevelLoaded += DoOnLevelLoaded;
        }

        private void DoOnMetaGameStarted(object sender, EventArgs e)
        {
            // Starts every game with an empty list, so on a non-bonus level no cupid is available
            // as a spawn origin.
            _slotsWithCupid.Clear();
            if (_isBonusLevel)
            {
                var cupidVisual1 = CreateCupidItem();
                // The first cupid goes in column 0 of the last row and the second in the last
                // column of that row; for an 8x9 field these are (0, 8) and (7, 8).
                cupidVisual1.Slot = _slotsManager.GetSlot(new Vector2Int(0, _levelConfig.FieldSize.y - 1));
                cupidVisual1.SetSide(false);
                cupidVisual1.SetPosition(ResolutionUtils.IsWide());
                // Registers the cupid's object on its slot as a Cupid slot object.
                cupidVisual1.Slot.AddObject(SlotObjectType.Cupid, cupidVisual1.GameObject);
                _slotsWithCupid.Add(cupidVisual1);

                var cupidVisual2 = CreateCupidItem();
                cupidVisual2.Slot = _slotsManager.GetSlot(new Vector2Int(_levelConfig.FieldSize.x - 1, _levelConfig.FieldSize.y - 1));
                cupidVisual2.SetSide(true);
                cupidVisual2.SetPosition(ResolutionUtils.IsWide());
                cupidVisual2.Slot.AddObject(SlotObjectType.Cupid, cupidVisual2.GameObject);
                _slotsWithCupid.Add(cupidVisual2);

                // Hidden subscriptions exist only on bonus levels, while the booster subscriptions
                // below are made on every level, and HandleBoosterDestroyed filters by
                // _isBonusLevel.
                SubscribeDestroyingSlots();
            }
            _bombHandler.EndBombExplode += DoOnEndBombExplode;
            _lightningHandler.UseBooster += DoOnUseLightning;
            _levelManager.BeforeMetaGameFinished += DoOnBeforeMetaGameFinished;
        }

        private void SubscribeDestroyingSlots()
        {
            foreach (var slotWithCupid in _slotsWithCupid)
            {
                slotWithCupid.Slot.Hidden += HandleSlotHidden;   
            }
        }

        private void HandleSlotHidden(object sender, EventArgs e)
        {
            var hiddenSlot = (ISlot)sender;
            if (hiddenSlot != null)
            {
                // Unsubscribes at once, so each slot removes its cupid no more than once; the
                // lookup matches the slot by reference.
                hiddenSlot.Hidden -= HandleSlotHidden;
                var hidenCupid = _slotsWithCupid.FirstOrDefault(s => s.Slot == hiddenSlot);
                if (hidenCupid != null)
                {
                    hidenCupid.Hide();
                    _slotsWithCupid.Remove(hidenCupid);
                }
            }
        }

        private void DoOnUseLightning(object sender, EventArgsGeneric<List<IItem>> e)
        {
            // A lightning hit counts as enforced only when it affected more than one item.
            HandleBoosterDestroyed(ItemType.lightning, e.SomeObject.Count > 1);
        }

        private void DoOnEndBombExplode(object sender, EventArgsGeneric<ItemType> e)
        {
            // Bombs never report enforced; the exploded bomb's item type alone selects the reward.
            HandleBoosterDestroyed(e.SomeObject, false);
        }

        private void DoOnBeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            // With the list emptied, a booster event arriving after this point finds no cupid and
            // spawns nothing.
            _slotsWithCupid.Clear();
            _bombHandler.EndBombExplode -= DoOnEndBombExplode;
            _levelManager.BeforeMetaGameFinished -= DoOnBeforeMetaGameFinished;
            _lightningHandler.UseBooster -= DoOnUseLightning;
        }
        private void DoOnLevelLoaded(object sender, EventArgsGeneric<Dictionary<string, object>, string, LevelChainType> e)
        {
            if (e.Object3 == LevelChainType.BonusValentine)
            {
                _isBonusLevel = true;
            }
            else
            {
                _isBonusLevel = false;
            }
        }

        /// <summary>
        /// Example: if the config gives a reward of 3 and two cupids remain, Random.Range(0, 2)
        /// picks index 0 or 1 (the int overload excludes the maximum), and a worker is queued to
        /// spawn 3 hearts from that cupid. A reward of 0 or less does nothing.
        /// </summary>
        private void HandleBoosterDestroyed(ItemType type, bool inforced)
        {
            if (_isBonusLevel)
            {
                var reward = _bonusMechanicsConfig.GetReward(type, inforced);
                if (reward > 0 && _slotsWithCupid.Count > 0)
                {
                    _workersManager.AddWorker(_poolManager.Create<SpawnObjectsValentineWorker>
                        (reward, ItemType.heart, false, _slotsWithCupid[UnityEngine.Random.Range(0, _slotsWithCupid.Count)]));
                }
            }
        }

        private ICupidItemVisual CreateCupidItem()
        {
            // The CupidPrefab root must carry an ICupidItemVisual component, or GetComponent
            // returns null and the caller receives null.
            var newGameObject = UnityEngine.Object.Instantiate(_resourcesManager.LoadResource<GameObject>("CupidPrefab"));
            var cupidVisual = newGameObject.GetComponent<ICupidItemVisual>();
            return cupidVisual;
        }
    }
}
