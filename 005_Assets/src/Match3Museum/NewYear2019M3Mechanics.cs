/*
 * Adds a snowflake collection goal to eligible match-3 levels and pays the collected amount into
 * the player's wallet after a win. Before objectives load, it appends an accumulate objective.
 * When the meta game starts, it picks a snowflake total for the level, seeds part of it onto the
 * board, and attaches more to spawned items as turns pass. Before the meta game finishes, it pays
 * out and detaches. A non-null _curObjective is what lets the start, spawn and payout steps run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    public class NewYear2019M3Mechanics : INewYear2019M3Mechanics
    {
        
        private readonly IObjectivesHandler _objectivesHandler;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IPoolManager _poolManager;
        private readonly IPlayerWallet _playerWallet;
        private readonly IOutOfMovesHelper _outOfMovesHelper;
        private readonly INotificationsManager<M3GameNotifications> _notificationsManager;
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly ISlotsManager _slotsManager;
        private readonly ILevelConfig _levelConfig;
        private readonly Assets.scripts.Common.Rewards.IRewardsMultiplierManager _rewardsMultiplierManager;
        private readonly IShufflesHandler _shufflesHandler;
        /// <summary>
        /// Only these five base item types can carry a snowflake gift.
        /// </summary>
        private readonly HashSet<ItemType> _acceptableItems = new HashSet<ItemType>();

        private bool _isEnabled;
        private bool _countBonusItems;
        private int _bonusItemsCount;
        private int _totalItemsCollected;
        private ItemDescription _bonusItemDescription;
        private IMatch3Objective _curObjective;
        private ItemType _bonusItemType;
        private bool _isInProgress;
        private int _snowflakesPerLevel;
        private int _snowflakesGenerated;
        private int _snowflakesCurrentLimit;
        private int _minSnowflakesPerLevel;
        private int _maxSnowflakesPerLevel;
        private int _turnsToSkipAtTheEnd;

        public NewYear2019M3Mechanics(IObjectivesHandler objectivesHandler,
            IMatch3ObjectivesManager objectivesManager,
            IPoolManager poolManager,
            IPlayerWallet playerWallet,
            IMatch3LevelManager levelManager,
            IOutOfMovesHelper outOfMovesHelper,
            INotificationsManager<M3GameNotifications> notificationsManager,
            ILevelDownloadingManager levelDownloadingManager,
            ISlotsManager slotsManager,
            IShufflesHandler shufflesHandler,
            ILevelConfig levelConfig, 
			Assets.scripts.Common.Rewards.IRewardsMultiplierManager rewardsMultiplierManager
        )
        {
            _objectivesHandler = objectivesHandler;
            _objectivesManager = objectivesManager;
            _poolManager = poolManager;
            _playerWallet = playerWallet;
            _levelManager = levelManager;
            _notificationsManager = notificationsManager;
            _levelDownloadingManager = levelDownloadingManager;
            _slotsManager = slotsManager;
            _levelConfig = levelConfig;
            _rewardsMultiplierManager = rewardsMultiplierManager;
            _outOfMovesHelper = outOfMovesHelper;

            _bonusItemType = ItemType.snowflakes;
            _bonusItemDescription = new ItemDescription(_bonusItemType, _bonusItemType);

            // These three events drive the mechanic. _curObjective, set in
            // DoBeforeObjectivesLoaded, gates the other two handlers.
            _objectivesManager.BeforeObjectivesLoaded += DoBeforeObjectivesLoaded;
            _levelManager.MetaGameStarted += DoOnMetaGameStarted;
            _levelManager.BeforeMetaGameFinished += DoOnBeforeMetaGameFinished;


            _acceptableItems.Add(ItemType.item_01);
            _acceptableItems.Add(ItemType.item_02);
            _acceptableItems.Add(ItemType.item_03);
            _acceptableItems.Add(ItemType.item_04);
            _acceptableItems.Add(ItemType.item_05);
            _shufflesHandler = shufflesHandler;
        }

        private void HandleItemSpawned(object sender, EventArgsGeneric<IItem> e)
        {
            if (_curObjective == null)
            {
                return;
            }
                    
            // Progress is (Amount - CountTurns) / (Amount - _turnsToSkipAtTheEnd), computed as a
            // float and clamped to 0..1. The limit then rises from 20% to 100% of the level total.
            // Example: Amount 30, CountTurns 20, skip 5 and 10 per level gives 10/25 = 0.4 and a
            // limit of (int)(10 * 0.52) = 5.
            float progress = (_levelConfig.Amount - _levelManager.CountTurns)*1.0f /
                           (_levelConfig.Amount - _turnsToSkipAtTheEnd);
            
            progress = Mathf.Clamp(progress, 0.0f, 1.0f);
            _snowflakesCurrentLimit = (int)(_snowflakesPerLevel * (0.2f + progress * 0.8f));
            // A spawned item gets a gift only if its layer-2 item is acceptable and fewer gifts
            // than the current limit have been generated.
            if (e.SomeObject != null && _acceptableItems.Contains(e.SomeObject.Layer2Item) &&
                _snowflakesGenerated < _snowflakesCurrentLimit)
            {
                e.SomeObject.SetGift(new ItemGift(ItemType.snowflakes));
                _snowflakesGenerated++;
            }
        }

        private void FillFieldWithPresents()
        {
            _snowflakesCurrentLimit = (int)(_snowflakesPerLevel * 0.2f);
            // Candidates are slots whose layer-2 item is acceptable, shuffled so the first 20%
            // land on random cells. With 10 per level the limit is 2; a board with fewer
            // candidates seeds fewer gifts.
            List<IItem> itemsWithGifts = _slotsManager.GetAllSlots(s => s.Item != null && _acceptableItems.Contains(s.Layer2Item)).Select(s=>s.Item).ToList();
            itemsWithGifts.Shuffle();
            for(int i =0; i< _snowflakesCurrentLimit; i++)
            {
                if(itemsWithGifts.Count > i)
                {
                    itemsWithGifts[i].SetGift(new ItemGift(ItemType.snowflakes));
                    _snowflakesGenerated += 1;
                }
            }
        }

        private void DoOnMetaGameStarted(object sender, EventArgs e)
        {
            if (_curObjective != null)
            {
                _isInProgress = true;
                // Unity's integer Random.Range excludes its maximum, so min 5 and max 8 gives 5, 6
                // or 7. If the max is not above the min, the level gets no snowflakes at all.
                if (_maxSnowflakesPerLevel > _minSnowflakesPerLevel)
                {
                    _snowflakesPerLevel = UnityEngine.Random.Range(_minSnowflakesPerLevel,_maxSnowflakesPerLevel);
                }
                else
                {
                    _snowflakesPerLevel = 0;
                }
                _snowflakesGenerated = 0;
                _snowflakesCurrentLimit = 0;
                FillFieldWithPresents();
                // Spawn handling is attached only after the initial fill and only while an
                // objective exists. DoOnBeforeMetaGameFinished removes it again.
                _shufflesHandler.ItemSpawned += HandleItemSpawned;
            }
        }

        private void DoOnBeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            _isInProgress = false;
            // Payout happens only on a win with an active objective. Detaching the spawn handler
            // and clearing the objective happen for every result.
            if (e.SomeFirstObject == GameResultType.Win)
            {
                if (_curObjective != null)
                {
                    CurrencyPack currencyPack =
                        CurrencyItemsHelper.FromSnowflakes2019(
                            _curObjective.AmountCollected);

                    // The multiplier scales the pack's Snowflakes2019 amount in place; for
                    // example, 12 with multiplier 2 becomes 24.
                    if (_rewardsMultiplierManager.HasMultiplier(CurrencyItemType.Snowflakes2019))
                    {
                        int amount = currencyPack.GetItem(CurrencyItemType.Snowflakes2019).Amount *
                                     _rewardsMultiplierManager.GetMultiplier(CurrencyItemType.Snowflakes2019);
                        currencyPack.GetItem(CurrencyItemType.Snowflakes2019).Amount = amount;
                    }
                    
                    _playerWallet.Add(
                        currencyPack,
                        CurrencyDiffMetaData.Default
                        , true);
                }
            }

            _shufflesHandler.ItemSpawned -= HandleItemSpawned;

            // Clearing the objective makes HandleItemSpawned return early. It also means a later
            // level pays nothing unless a new objective is created for it.
            _curObjective = null;
        }

        private void DoBeforeObjectivesLoaded(object sender, EventArgsGeneric<List<IMatch3Objective>> e)
        {
            // The objective is added only when three conditions hold: the mechanic is enabled, the
            // chain is Main or Random, and every existing objective is neither an accumulate type
            // nor for snowflakes. Otherwise _curObjective is cleared, so the level runs without
            // the mechanic.
            if (_isEnabled && (_levelDownloadingManager.ChainType == LevelChainType.Main ||
                               _levelDownloadingManager.ChainType == LevelChainType.Random) &&
                e.SomeObject.All(o => o.TypeObjective != TypeObjective.accumulate && o.ItemType != _bonusItemType))
            {
                _curObjective = _poolManager.Create<AccumulateItemsObjective>(_bonusItemType, CurrencyItemType.Snowflakes2019);
                e.SomeObject.Add(_curObjective);
            }
            else
            {
                _curObjective = null;
            }
        }

        #region Mechanics
        public void Enable()
        {
            _isEnabled = true;
        }

        public void Disable()
        {
            // _isEnabled is read only when objectives load, so a level already in progress keeps
            // its objective after Disable.
            _isEnabled = false;
            _outOfMovesHelper.SetDontGiveUpState(DontGiveUpType.NewYear2019, true);

        }

        /// <summary>
        /// These limits take effect when the next meta game starts. The min and max bound the
        /// random per-level total, and turnsToSkipAtTheEnd shortens the turn span over which the
        /// gift limit rises to full.
        /// </summary>
        public void SetConstraints(int minSnowflakesPerLevel, int maxSnowflakesPerLevel, int turnsToSkipAtTheEnd)
        {
            _minSnowflakesPerLevel = minSnowflakesPerLevel;
            _maxSnowflakesPerLevel = maxSnowflakesPerLevel;
            _turnsToSkipAtTheEnd = turnsToSkipAtTheEnd;
        }
        #endregion
    }
}
