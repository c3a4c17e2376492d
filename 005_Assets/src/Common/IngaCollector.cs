/*
 * Turns boost, session, tracked-analytics and level-end events into records logged through the UMD
 * instance. The constructor subscribes every handler at once, but each handler drops its event
 * until Init has configured UMD and set the initialized flag. Boost events pass through LogBoost,
 * which adds level context. The level-end handler matches every slot against the configured
 * end-cell rules and reports the matching rule names per cell. Every path ends in
 * AddUserParamsAndLogEvent, which adds the AppsFlyer ID when known and logs the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.Analytics;
using Assets.SyleLin;
using Assets.SyleLin.Interfaces;
using Assets.SyleLin.Tools;
using Match3;
using Match3Museum;
using UnityEngine;
using WelriNex;
using UnityEngine.Purchasing.MiniJSON;
using ItemType = Match3.ItemType;


namespace Common
{
    public class IngaCollector : IIngaCollector
    {
        private readonly IQuavinorConfigWithDefaults _config;
        private readonly IDeviceIDProvider _deviceIDProvider;
        private readonly ILevelEndCellsConfig _levelEndCellsConfig;
        private readonly IMatch3LevelManager _levelManager;
        private readonly IPlayerProgress _playerProgress;
        private readonly ISlotsManager _slotsManager;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly ILevelConfig _levelConfig;
        private readonly ILevelDownloadingManager _levelDownloadingManager;
        private readonly ITreasuriesManager _treasuriesManager;
        private readonly IAnalyticsCollector _analyticsCollector;
        private readonly ILightningHandler _lightningHandler;
        private readonly IBombHandler _bombHandler;
        private readonly IAppsFlyerEventsCollector _appsFlyerEventsCollector;

        /// <summary>
        /// Item types treated as boosts by the slot placement and deletion handlers; items of any
        /// other type are ignored there.
        /// </summary>
        private HashSet<ItemType> _boosts = new HashSet<ItemType>
        {
            ItemType.bomb_01,
            ItemType.bomb_02,
            ItemType.bomb_03,
            ItemType.bomb_04,
            ItemType.lightning,
        };

        /// <summary>
        /// Only CreatedWhilePlaying counts as boost creation, so boosts bought after a loss or
        /// taken from inventory are never reported as created.
        /// </summary>
        private HashSet<ItemPlacingReasons> _acceptableReasonsForPlacing = new HashSet<ItemPlacingReasons>
        {
            ItemPlacingReasons.CreatedWhilePlaying,
        };

        /// <summary>
        /// Placing reasons whose boosts are reported on activation and use; for lightning, one item
        /// with any other reason suppresses the whole event.
        /// </summary>
        private HashSet<ItemPlacingReasons> _acceptableReasonsForUsage = new HashSet<ItemPlacingReasons>
        {
            ItemPlacingReasons.BoughtAfterLose,
            ItemPlacingReasons.SelectedFromInventory,
            ItemPlacingReasons.CreatedWhilePlaying
        };

        /// <summary>
        /// Set only at the end of Init; until then every handler returns early, because logging
        /// goes through UMD.Instance, which Init sets up first.
        /// </summary>
        private bool _isInitialized;

        public IngaCollector(IQuavinorConfigWithDefaults config, IDeviceIDProvider deviceIDProvider, ILevelEndCellsConfig levelEndCellsConfig,
            IMatch3LevelManager levelManager, IPlayerProgress playerProgress, ISlotsManager slotsManager, IMatch3ObjectivesManager objectivesManager,
            ILevelConfig levelConfig, ITreasuriesManager treasuriesManager, ILevelDownloadingManager levelDownloadingManager,
            IBombHandler bombHandler, ILightningHandler lightningHandler, IAppsFlyerEventsCollector appsFlyerEventsCollector, IAnalyticsCollector analyticsCollector)
        {
            _config = config;
            _deviceIDProvider = deviceIDProvider;
            _levelEndCellsConfig = levelEndCellsConfig;
            _levelManager = levelManager;
            _playerProgress = playerProgress;
            _slotsManager = slotsManager;
            _objectivesManager = objectivesManager;
            _levelConfig = levelConfig;
            _treasuriesManager = treasuriesManager;
            _analyticsCollector = analyticsCollector;
            _levelDownloadingManager = levelDownloadingManager;

            _bombHandler = bombHandler;
            // Handlers are attached here, before Init, so events raised earlier reach them but are
            // discarded by the initialized check.
            _bombHandler.UseBooster += HandleBoosterUsed;

            _lightningHandler = lightningHandler;
            _appsFlyerEventsCollector = appsFlyerEventsCollector;
            _lightningHandler.UseBooster += HandleLightningUsed;

            _slotsManager.ItemPlaced += HandleItemPlaced;
            _slotsManager.ItemDeleted += HandleItemDeleted;

            _levelManager.BeforeMetaGameFinished += HandleMetaGameFinished;

            _analyticsCollector.InfinarioEventTracked += HandleEventTracked;
            _analyticsCollector.SessionStateChanged += HandleSessionStateChanged;
        }
        
        /// <summary>
        /// One lightning item logs lightning with its placing reason, two log double_lightning, and
        /// any other count logs nothing.
        /// </summary>
        private void HandleLightningUsed(object sender, EventArgsGeneric<List<IItem>> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            if (e.SomeObject == null || e.SomeObject.Any(i => !_acceptableReasonsForUsage.Contains(i.PlacingReason)))
            {
                return;
            }

            switch (e.SomeObject.Count)
                {
                    case 1:
                        LogBoost("boost_activated", "lightning", e.SomeObject[0].PlacingReason.ToString());
                        break;
                    case 2:
                        // Two items with different reasons, such as BoughtAfterLose and
                        // CreatedWhilePlaying, are reported as mixed; equal reasons are reported
                        // by name.
                        string reason = e.SomeObject[0].PlacingReason != e.SomeObject[1].PlacingReason
                            ? "mixed"
                            : e.SomeObject[0].PlacingReason.ToString();
                        LogBoost("boost_activated", "double_lightning", reason);
                        break;
                }
        }

        /// <summary>
        /// Names the booster by its layer-2 item type; unlike the slot handlers it does not check
        /// the boost type set.
        /// </summary>
        private void HandleBoosterUsed(object sender, EventArgsGeneric<IItem> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            if (e.SomeObject == null || !_acceptableReasonsForUsage.Contains(e.SomeObject.PlacingReason))
            {
                return;
            }

            LogBoost("boost_activated", e.SomeObject.Layer2Item.ToString(),
                e.SomeObject.PlacingReason.ToString());
        }

        /// <summary>
        /// Adds placing_reason and destroyed_items only when supplied, so boost_created events
        /// carry neither and only boost_used carries the count.
        /// </summary>
        private void LogBoost(string eventName, string boostName, string placingReason, int? destroyedItems = null)
        {
            // Boost events during the won phase are dropped entirely.
            if (_levelManager.IsWonPhaseStarted)
            {
                return;
            }

            var prms = new Dictionary<string, object>
            {
                {"level_number", _levelDownloadingManager.LevelNumber},
                {"level_chain_type", _levelDownloadingManager.ChainType.ToString()},
                {"game_version", "1.58.1"},
                {"boost_name", boostName},
                {"level_version", _levelConfig.Version}
            };

            if (!string.IsNullOrEmpty(placingReason))
            {
                prms.Add("placing_reason", placingReason);
            }

            if (destroyedItems != null)
            {
                prms.Add("destroyed_items", destroyedItems.Value);
            }

            AddUserParamsAndLogEvent(eventName, prms);
        }

        /// <summary>
        /// A boost leaving a slot is reported as boost_used with its destroyed-item count, if its
        /// type is a boost and its reason is in the usage set.
        /// </summary>
        private void HandleItemDeleted(object sender, EventArgsGeneric<ISlot, IItem> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            if (e.SomeSecondObject == null)
            {
                return;
            }
            if (!_boosts.Contains(e.SomeSecondObject.Layer2Item))
            {
                return;
            }

            if (!_acceptableReasonsForUsage.Contains(e.SomeSecondObject.PlacingReason))
            {
                return;
            }

            LogBoost("boost_used", e.SomeSecondObject.Layer2Item.ToString(),
                e.SomeSecondObject.PlacingReason.ToString(), e.SomeSecondObject.DestroyedItemsCount);
        }

        /// <summary>
        /// A boost entering a slot is logged as boost_created only when the reason passed with the
        /// event is CreatedWhilePlaying; no placing reason is sent.
        /// </summary>
        private void HandleItemPlaced(object sender, EventArgsGeneric<ISlot, IItem, ItemPlacingReasons> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            if (e.Object2 == null)
            {
                return;
            }
            if (!_boosts.Contains(e.Object2.Layer2Item))
            {
                return;
            }

            if (!_acceptableReasonsForPlacing.Contains(e.Object3))
            {
                return;
            }

            LogBoost("boost_created", e.Object2.Layer2Item.ToString(), null);
        }

        private void HandleSessionStateChanged(object sender, EventArgsGeneric<bool, Dictionary<string, object>> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            // True maps to session_start, false to session_end; the supplied dictionary itself
            // receives the AppsFlyer ID before logging.
            var name = e.SomeFirstObject ? "session_start" : "session_end";

            AddUserParamsAndLogEvent(name, e.SomeSecondObject);
        }

        private void HandleEventTracked(object sender, EventArgsGeneric<string, Dictionary<string, object>> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            AddUserParamsAndLogEvent(e.SomeFirstObject, e.SomeSecondObject);
        }

        /// <summary>
        /// Reports which end-cell rules match the board when a level ends as cancelled, failed or
        /// restarted. The base parameters get one extra entry per cell that matches at least one
        /// rule; if no cell matches, nothing is logged.
        /// </summary>
        private void HandleMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
        {
            if (!_isInitialized)
            {
                return;
            }

            // Levels with no chain type or a random chain are not reported.
            if (_levelDownloadingManager.ChainType == LevelChainType.None ||
                _levelDownloadingManager.ChainType == LevelChainType.Random)
            {
                return;
            }

            var result = string.Empty;
            switch (e.SomeFirstObject)
            {
                case GameResultType.Cancel:
                    result = "not_finished";
                    break;
                case GameResultType.OutOfMoves:
                case GameResultType.OutOfTime:
                    result = "failed";
                    break;
                case GameResultType.Retry:
                    result = "restart";
                    break;
                // Any other result ends the handler without logging.
                default:
                    return;
            }

            var prms = new Dictionary<string, object>
            {
                {"id", Guid.NewGuid().ToString()},
                {"result", result},
                {"level_number", _levelDownloadingManager.LevelNumber},
                {"level_version", _levelConfig.LevelVersion},
                {"level_chain_type", _levelDownloadingManager.ChainType.ToString()},
                {"event_date", DateTime.UtcNow.ToString("dd.MM.yyyy")},
            };

            var fieldHeight = _levelConfig.FieldSize.y;
            // A rule applies only if all its targets belong to these objective types.
            var objectiveItems = _objectivesManager.GetObjectives().Select(o => o.ItemType).ToList();

            List<string> listForAll = new List<string>();
            bool wasNewRule = false;

            foreach (var slot in _slotsManager.GetAllSlots(s => true))
            {
                foreach (var rule in _levelEndCellsConfig.Items)
                {
                    // True when the target's item type maps to the objective type of some level
                    // objective; the answer does not depend on the slot.
                    bool AreEqual(ItemIdWithHp t)
                    {
                        for (int i = 0; i < objectiveItems.Count; ++i)
                        {
                            if (objectiveItems[i] == t.ItemType.GetObjectiveTypeByItemType())
                            {
                                return true;
                            }
                        }

                        return false;
                    }

                    // A rule with no targets passes this check, since TrueForAll on an empty list
                    // is true.
                    if (!rule.Targets.TrueForAll(AreEqual))
                    {
                        continue;
                    }

                    // Every target and then every obstacle must be present in the slot, matched by
                    // exact type or by objective type as the rule's flag selects.
                    if (!rule.Targets.TrueForAll(t => IsSlotContainsItem(slot, t, rule.IsCountEqualityByObjectiveTypes)))
                    {
                        continue;
                    }

                    if (!rule.Obstacles.TrueForAll(t => IsSlotContainsItem(slot, t, rule.IsCountEqualityByObjectiveTypes)))
                    {
                        continue;
                    }

                    listForAll.Add(rule.Name);
                }

                if (listForAll.Count > 0)
                {
                    // Key is a column letter from x plus field height minus y: on a field of
                    // height 9, slot (2, 0) becomes C9 and slot (0, 8) becomes A1. The value is
                    // the array of matching rule names.
                    prms.Add((char) ('A' + slot.SlotIndices.x) +
                             string.Empty + (fieldHeight - slot.SlotIndices.y), listForAll.ToArray());
                    // A fresh list per cell keeps each array limited to that cell's rules.
                    listForAll = new List<string>();
                    wasNewRule = true;
                }
            }

            if (!wasNewRule)
            {
                return;
            }

            Debug.Log("level_end_cells params: " + Json.Serialize(prms));

            AddUserParamsAndLogEvent("level_end_cells", prms);
        }

        /// <summary>
        /// With the flag set, two different item types sharing an objective type count as equal.
        /// </summary>
        private bool IsItemTypeMatches(ItemType first, ItemType second, bool countByObjectiveTypes)
        {
            if (countByObjectiveTypes)
            {
                return first.GetObjectiveTypeByItemType() == second.GetObjectiveTypeByItemType();
            }
            else
            {
                return first == second;
            }
        }

        /// <summary>
        /// Checks the main item's effect part, the main item, the layer-1 locker, the layer-3
        /// hidden item and finally treasuries. A negative rule HP matches any HP; otherwise the
        /// layer's HP must equal it exactly.
        /// </summary>
        private bool IsSlotContainsItem(ISlot slot, ItemIdWithHp rule, bool coundByObjectiveTypes)
        {
            if (slot.Item != null)
            {
                if (slot.Item.FxProperties != null && IsItemTypeMatches(slot.Item.FxProperties.ItemType, rule.ItemType, coundByObjectiveTypes))
                {
                    if (rule.Hp < 0 || slot.Item.HpFx == rule.Hp)
                    {
                        return true;
                    }
                }

                if (slot.Item.ItemProperties != null && IsItemTypeMatches(slot.Item.ItemProperties.ItemType, rule.ItemType, coundByObjectiveTypes))
                {
                    // The main item's own HP excludes the effect part: with Hp 5 and HpFx 2, a
                    // rule HP of 3 matches.
                    if (rule.Hp < 0 || slot.Item.Hp - slot.Item.HpFx == rule.Hp)
                    {
                        return true;
                    }
                }
            }

            if (slot.Layer1Locker != null
            &&  IsItemTypeMatches(slot.Layer1Locker.Properties.ItemType, rule.ItemType, coundByObjectiveTypes))
            {
                if (rule.Hp < 0 || slot.Layer1Locker.HP == rule.Hp)
                {
                    return true;
                }
            }

            if (slot.Layer3Hidden != null
            &&  IsItemTypeMatches(slot.Layer3Hidden.Properties.ItemType, rule.ItemType, coundByObjectiveTypes))
            {
                if (rule.Hp < 0 || slot.Layer3Hidden.HP == rule.Hp)
                {
                    return true;
                }
            }

            // treasury_big is matched through the treasuries manager rather than slot layers, and
            // only for a rule HP that is negative or exactly 1.
            if (rule.ItemType == ItemType.treasury_big)
            {
                if (rule.Hp < 0 || rule.Hp == 1)
                {
                    if (_treasuriesManager.IsTreasury(slot))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The sandbox flag picks the server address, enables file logging and selects debug
        /// logging; otherwise logging is off. The device ID is the user ID directly and, hashed,
        /// the device hash.
        /// </summary>
        public void Init()
        {
            string url = null;
            if (_config.Get<bool>(QuavinorConfigParam.IsSandbox))
            {
                url = "https://inga-api-test.example/api";
            }
            else
            {
                url = "https://inga-api.example/api";
            }

            UMDOptions umdOptions = new UMDOptions()
            {
                ServerUrl = url,
                ClientIO = new MuseumIO(),
                DeviceHash = UMDTools.CalcHash(_deviceIDProvider.GetDeviceID()),
                UserId = _deviceIDProvider.GetDeviceID(),
                AppId = "YOUR_APP_ID",
                AppVersion = "1.58.1",
                IOPath = Application.persistentDataPath + "/inga/",
                LogFileEnabled = _config.Get<bool>(QuavinorConfigParam.IsSandbox),
                LoggingLevel = _config.Get<bool>(QuavinorConfigParam.IsSandbox) 
                    ? UMDLoggingLevel.DEBUG 
                    : UMDLoggingLevel.OFF,
                SchemaId = 2
            };
            UMD.InitInstance(umdOptions);

            // Set last, so handlers start logging only after UMD.InitInstance has returned.
            _isInitialized = true;
        }

        /// <summary>
        /// Writes the AppsFlyer ID into the caller's dictionary, overwriting any entry, when the ID
        /// is non-empty, then logs through UMD and echoes the parameters as JSON to the Unity log.
        /// </summary>
        private void AddUserParamsAndLogEvent(string eventName, Dictionary<string, object> prms)
        {
            if (!string.IsNullOrEmpty(_appsFlyerEventsCollector.AppsFlyerId))
            {
                prms["appsflyer_id"] =_appsFlyerEventsCollector.AppsFlyerId;
            }

            UMD.Instance.LogEvent(eventName, prms);
            Debug.Log($"Event {eventName} is tracked with params\n{Json.Serialize(prms)}");
        }
    }
}
