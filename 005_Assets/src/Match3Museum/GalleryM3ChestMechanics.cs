/*
 * Decides, at the start of each match-3 meta game, whether a gallery chest appears and which one,
 * then grants it once objective progress reaches a target. HandleMetaGameStarted takes a saved
 * special reward if one is set. Otherwise it draws from a spawner chosen by pass and tutorial
 * level, then downgrades until the chest fits the floor's remaining free puzzle pieces, and draws
 * a target progress. CheckRewards runs on every objective progress change; at the target it queues
 * an activation worker and sets the level's additional reward. The special reward is saved under
 * one repository key and cleared when a meta game is won.
 */
using System;
using System.Linq;
using Assets.scripts.Common;
using Assets.scripts.Common.Gallery.Configs;
using Assets.scripts.Common.Gallery.M3;
using Common;
using Match3;
using UnityEngine;
using IGalleryFloorHolder = Assets.scripts.Common.Gallery.IGalleryFloorHolder;
using IGameInitializator = Match3Museum.IGameInitializator;
using IWorkersManager = Common.IWorkersManager;

namespace Match3Museum
{
    /// <summary>
    /// Отвечает за механику сундуков из галереи
    /// </summary>
    public class GalleryM3ChestMechanics : IGalleryM3ChestMechanics
    {
        /// <summary>
        /// Repository key for the pending special reward, written as an int.
        /// </summary>
        private const string SPECIAL_REWARD_KEY = "gallery_special_reward";

        private readonly IGalleryM3MechanicsConfig _mechanicsConfig;
        private readonly IMatch3LevelManager _m3LevelManager;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly Assets.scripts.Common.Gallery.M3.IGalleryChestSpawner _firstPassSpawner;
        private readonly Assets.scripts.Common.Gallery.M3.IGalleryChestSpawner _nextPassSpawner;
        private readonly Assets.scripts.Common.Gallery.M3.IGalleryChestSpawner _tutorialPassSpawner;
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly ISaveManager _saveManager;
        private readonly IGameInitializator _gameInitializator;
        private readonly IM3Reward _m3Reward;
        private readonly IWorkersManager _workersManager;
        private readonly IUIManager _uiManager;
        private readonly IGalleryFloorHolder _floorHolder;
        private readonly IPoolManager _poolManager;
        private readonly IPlayerGalleryPicturesController _picturesController;
        private readonly IGalleryFloorHolder _galleryFloorHolder;
        
        /// <summary>
        /// Read only in HandleMetaGameStarted, so Enable or Disable affects only games started
        /// afterwards.
        /// </summary>
        private bool _isEnabled;
        /// <summary>
        /// Chest pending for the running game; Unknown means none pending or already granted.
        /// </summary>
        private GalleryM3ChestTypes _reward;
        /// <summary>
        /// Objective progress at or above which the pending chest is granted; 0 grants it on the
        /// next check.
        /// </summary>
        private float _targetObjectivesProgress;
        /// <summary>
        /// Chest forced on the next enabled meta game; Unknown means none.
        /// </summary>
        private GalleryM3ChestTypes _specialReward;

        public GalleryM3ChestMechanics(
            IGalleryM3MechanicsConfig mechanicsConfig,
            IMatch3LevelManager m3LevelManager,
            IMatch3ObjectivesManager objectivesManager,
            IM3Reward m3Reward,
            ILevelInfoHolder levelInfoHolder,
            ISaveManager saveManager,
            IWorkersManager workersManager,
            IUIManager uiManager,
            IGameInitializator gameInitializator,
            IGalleryFloorHolder floorHolder,
            IPoolManager poolManager,
            IPlayerGalleryPicturesController picturesController,
            IGalleryFloorHolder galleryFloorHolder)
        {
            _mechanicsConfig = mechanicsConfig;
            _m3LevelManager = m3LevelManager;
            _objectivesManager = objectivesManager;
            _m3Reward = m3Reward;
            _levelInfoHolder = levelInfoHolder;
            _saveManager = saveManager;
            _workersManager = workersManager;
            _uiManager = uiManager;
            _gameInitializator = gameInitializator;
            _floorHolder = floorHolder;

            // Three spawners, each with its own chance table: first pass, later passes and
            // tutorial levels.
            _firstPassSpawner = new RandomGalleryChestSpawner(mechanicsConfig.FirstPassSpawnChances);
            _nextPassSpawner = new RandomGalleryChestSpawner(mechanicsConfig.NextPassSpawnChances);
            _tutorialPassSpawner = new RandomGalleryChestSpawner(mechanicsConfig.TutorialSpawnChances);
            
            // These handlers stay attached for the object's whole lifetime; nothing here detaches
            // them.
            _m3LevelManager.MetaGameStarted += HandleMetaGameStarted;
            _m3LevelManager.AfterMetaGameWon += M3LevelManagerOnAfterMetaGameWon;
            _objectivesManager.ProgressChanged += HandleProgressChanged;
            _gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
            _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
            _poolManager = poolManager;
            _picturesController = picturesController;
            _galleryFloorHolder = galleryFloorHolder;
        }
        
        /////////////////////// save

        private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
        {
            // Unknown when nothing was saved, meaning no special reward.
            _specialReward = e.SomeObject.GetEnum(SPECIAL_REWARD_KEY, GalleryM3ChestTypes.Unknown);
        }

        private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
        {
            e.SomeObject.PutEnumAsInt(SPECIAL_REWARD_KEY, _specialReward);
        }
        
        private void M3LevelManagerOnAfterMetaGameWon(object sender, EventArgsGeneric<GameResultType> e) {
            // A win consumes the special reward, and saving at once keeps a restart from bringing
            // it back.
            _specialReward = GalleryM3ChestTypes.Unknown;
            _saveManager.Save();
        }
        
        private void HandleProgressChanged(object sender, EventArgs e)
        {
            CheckRewards();
        }
        
        private void CheckRewards()
        {
            // With nothing pending, progress changes do nothing.
            if (_reward != GalleryM3ChestTypes.Unknown)
            {
                // Example: with target 0.6, progress 0.5 waits and progress 0.6 grants.
                if (_targetObjectivesProgress <= _objectivesManager.Progress)
                {
                    GalleryM3ChestDescription chestDescription =
                        _mechanicsConfig.ChestDescriptions.FirstOrDefault(d => d.ChestType == _reward);

                    // A type with no description stays pending and is looked up again on every
                    // progress change.
                    if (chestDescription != null)
                    {
                        // Cleared before queuing so later progress events cannot grant the same
                        // chest twice.
                        _reward = GalleryM3ChestTypes.Unknown;
                        _workersManager.AddWorker(_poolManager.Create<ActivateGalleryChestWorker>(chestDescription.ChestType));
                        // One unit of the chest's currency replaces the empty pack set at game
                        // start under the same key.
                        _m3Reward.SetAdditionalReward("gallery_m3", CurrencyPack.FromItem(chestDescription.CorrespondingCurrencyType, 1));
                    }
                }
            }
        }

        private void HandleMetaGameStarted(object sender, EventArgs e)
        {
            // spawn governs only whether the chest creation worker is queued; _reward is chosen
            // separately below.
            bool spawn = false;
            
            if (_isEnabled)
            {
                spawn = true;
                
                // Special path: the saved chest is used as is with target 0, the free-piece count
                // is skipped and spawn stays true.
                if (_specialReward != GalleryM3ChestTypes.Unknown)
                {
                    _reward = _specialReward;
                    _targetObjectivesProgress = 0.0f;
                }
                else
                {
                    // Sums missing pieces over rooms that can be obtained for free: rooms at 4 of
                    // 9 and 6 of 6 give 5 + 0 = 5.
                    int piecesForFree = 0;

                    for (int i = 0; i < _picturesController.GetRoomsCount(_floorHolder.CurrentFloor); i++)
                    {
                        if (_picturesController.CanBeObtainedForFree(_floorHolder.CurrentFloor, i))
                        {
                            piecesForFree += _picturesController.GetTotalPiecesCount(_floorHolder.CurrentFloor, i) - _picturesController.GetCollectedPiecesCount(_floorHolder.CurrentFloor, i);
                        }
                    }

                    // No free pieces left on the floor means no creation worker is queued.
                    if (piecesForFree == 0)
                    {
                        spawn = false;
                    }
                    
                    if (_levelInfoHolder.IsFirstPass)
                    {
                        // The tutorial table applies only on floor 0, on a first pass, for levels
                        // up to LastTutorialLevel.
                        if (_floorHolder.CurrentFloor == 0 && _levelInfoHolder.GetLevelNumber() <= _mechanicsConfig.LastTutorialLevel)
                        {
                            _reward = _tutorialPassSpawner.Spawn();
                        }
                        else
                        {
                            _reward = _firstPassSpawner.Spawn();
                        }
                    }
                    else
                    {
                        _reward = _nextPassSpawner.Spawn();
                    }

                    // Downgrades while the chest needs more pieces than are free. It stops when
                    // one fits, when GetLessValuableChest returns the same type, or when the type
                    // has no description, which turns it into Unknown. Example: a chest needing 10
                    // with 5 free becomes the next lesser chest, and one needing 3 stops the loop.
                    while (true)
                    {
                        GalleryM3ChestDescription chestDescription =
                            _mechanicsConfig.ChestDescriptions.FirstOrDefault(c => c.ChestType == _reward);

                        if (chestDescription != null)
                        {
                            if (piecesForFree < chestDescription.PuzzlePiecesCount)
                            {
                                _reward = _mechanicsConfig.GetLessValuableChest(_reward);

                                if (chestDescription.ChestType == _reward)
                                {
                                    break;
                                }
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            _reward = GalleryM3ChestTypes.Unknown;
                            break;
                        }
                    }
                    
                    // Target drawn between the x and y of the configured range.
                    _targetObjectivesProgress = UnityEngine.Random.Range(_mechanicsConfig.ObjectivesCompletionRangeWhenSpawnChest.x, _mechanicsConfig.ObjectivesCompletionRangeWhenSpawnChest.y);
                }
            }
            else
            {
                // Disabled: nothing pending and a zero target, so CheckRewards grants nothing this
                // game.
                _targetObjectivesProgress = 0.0f;
                _reward = GalleryM3ChestTypes.Unknown;
            }

            if (spawn)
            {
                _workersManager.AddWorker(_poolManager.Create<CreateGalleryChestWorker>());
            }

            // Every game starts with an empty additional reward, so a previous game's chest reward
            // does not carry over.
            _m3Reward.SetAdditionalReward("gallery_m3", new CurrencyPack());
        }

        public void Enable() {
            _isEnabled = true;
        }

        public void Disable() {
            _isEnabled = false;
        }
        
        public void SetSpecialReward(GalleryM3ChestTypes specialReward)
        {
            _specialReward = specialReward;
            // Saved immediately so the choice survives until the next enabled meta game.
            _saveManager.Save();
        }

        public void ResetTargetObjectiveProgress()
        {
            // A zero target makes CheckRewards grant a pending described chest at once, unless
            // progress is negative.
            _targetObjectivesProgress = 0;
            CheckRewards();
        }
    }
}
