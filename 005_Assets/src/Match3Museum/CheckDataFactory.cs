/*
 * Turns a CheckData record into a concrete CheckBase chosen by its name, asking the injected pool
 * manager for the matching check class plus any extra arguments that the name implies. Exact names
 * are resolved first by the switch. When the switch yields nothing, a chain of prefix rules runs
 * in order, each only while the result is still null. Each rule parses the rest of the name into a
 * CelebrationType, an InteractiveObjectsNames member or a Tag. Exceptions inside those prefix
 * rules are swallowed, so a name that no rule accepts makes CreateCheck return null instead of
 * throwing.
 */
using Assets.External.Match3.scripts._api;
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class CheckDataFactory : ICheckDataFactory
    {
        /// <summary>
        /// Values of checkData.name that the switch in CreateCheck maps to one check class each; a
        /// C# string switch compares ordinally, so case and spelling must match exactly.
        /// </summary>
        public const string VERSION = "version";
        public const string LEVEL = "level";
        public const string MONEY = "money";
        public const string WAS_PURCHASE = "was_purchase";
        public const string PURCHASE_SUM = "purchase_sum";
        public const string PURCHASE_AVG = "purchase_avg";
        public const string TIME_AFTER_PURCHASE = "time_after_purchase";
        public const string TIME_WITHOUT_ACTIVE_EVENTS = "time_without_active_events";
        public const string GONE_OFFERS = "gone_offers";
        public const string BOUGHT_IMTERACTIBLES = "bought_interactibles";
        public const string VISIBLE_INTERACTIBLES = "visible_interactibles";
        public const string GONE_OR_ACTIVE_OFFERS = "gone_or_active_offers";
        public const string IS_VALENTINE_EVENT_ACTIVE = "is_valentine_event_active";
        public const string IS_HALLOWEEN_EVENT_ACTIVE = "is_halloween_event_active";
        public const string IS_NEWYEAR2019_EVENT_ACTIVE = "is_newyear2019_event_active";
        public const string IS_POSEIDON_EVENT_STARTED = "is_poseidon_restoration_event_started";
        public const string IS_JURASSIC_HALL_EVENT_ACTIVE = "is_dino_event_active";
        public const string IS_VALENTINE2019_EVENT_ACTIVE = "is_valentine2019_event_active";
        public const string IS_POSEIDON_RESTORATION_EVENT_STARTED = "is_poseidon_restoration_event_started";
        public const string WAS_LEVEL_UP_WITHOUT_ACTIVE_EVENTS = "was_level_up_without_active_events";
        public const string WAS_LEVEL_UP_WHILE_VALENTINE_EVENT = "was_level_up_while_valentine_event";
        public const string WAS_LEVEL_UP_WHILE_HALLOWEEN_EVENT = "was_level_up_while_halloween_event";
        public const string WAS_LEVEL_UP_WHILE_NEWYEAR2019_EVENT = "was_level_up_while_newyear2019_event";
        public const string WAS_LEVEL_UP_WHILE_POSEIDON_RESTORATION_EVENT = "was_level_up_while_poseidon_restoration_event";
        public const string WAS_LEVEL_UP_WHILE_DINO_EVENT = "was_level_up_while_dino_event";
        public const string ITEMS_FOR_VALENTINE_EVENT = "items_for_valentine_event";
        public const string WAS_LEVEL_UP_WHILE_VALENTINE2019_EVENT = "was_level_up_while_valentine2019_event";
        public const string ITEMS_FOR_DINO_EVENT = "items_for_dino_event";
        public const string ITEMS_FOR_HALLOWEEN_EVENT = "items_for_halloween_event";
        public const string ITEMS_FOR_NEWYEAR2019_EVENT = "items_for_newyear2019_event";
        public const string ITEMS_FOR_VALENTINE2019_EVENT = "items_for_valentine2019_event";
        public const string DAY_OF_WEEK_BITMASK = "day_of_week_bitmask";
        public const string QUEST_COMPLETED = "quest_completed";
        public const string ANY_UPDATE = "any_update";
        public const string ANY_EVENT_FINISHED = "any_event_finished";
        public const string ANY_OFFER_IS_SHOWN = "any_offer_is_shown";
        public const string LIVES_BECAME = "lives_became";
        public const string MAX_LEVEL_REACHED = "max_level_reached";
        public const string NO_ACTIVE_CELEBRATIONS = "no_active_celebrations";
        public const string NO_ACTIVE_CELEBRATION_WITH_TAG = "no_active_celebration_with_tag";
        public const string FOUNTAIN_SCORE = "fountain_score";
        /// <summary>
        /// The switch does not match this prefix; names that start with it are handled near the end
        /// of CreateCheck, and the rest of the name becomes a Tag for LaunchesCountCondition.
        /// </summary>
        public const string TOTAL_LAUNCHES_COUNT_PREFIX = "total_launches_count_";

        public const string CheckNameUtcTime = "utc_time";


        /// <summary>
        /// Source of every check this factory returns; CreateCheck never constructs a check itself,
        /// it only passes the check data and any extra arguments to Create.
        /// </summary>
        private readonly IPoolManager _poolManager;

        public CheckDataFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        /// <summary>
        /// Returns the check for checkData.name, or null when no rule matches. checkData itself
        /// must not be null, because its name is read before any test. A null name matches no
        /// switch case and is skipped by every prefix rule, which also gives null.
        /// </summary>
        public CheckBase CreateCheck(CheckData checkData)
        {
            // Stays null until some rule succeeds; every later block is guarded by a null test, so
            // the first rule that produces a check wins.
            CheckBase result = null;

            // Exact names are tried first, and a name resolved here skips all the prefix rules
            // below.
            switch (checkData.name)
            {
                case VERSION:
                    result = _poolManager.Create<VersionCheck>(checkData);
                    break;
                case LEVEL:
                    result = _poolManager.Create<LevelCheck>(checkData);
                    break;
                case MONEY:
                    result = _poolManager.Create<MoneyCheck>(checkData);
                    break;
                case WAS_PURCHASE:
                    result = _poolManager.Create<WasPurchaseCheck>(checkData);
                    break;
                case PURCHASE_SUM:
                    result = _poolManager.Create<PurchaseSumCheck>(checkData);
                    break;
                case PURCHASE_AVG:
                    result = _poolManager.Create<PurchaseAvgCheck>(checkData);
                    break;
                case TIME_AFTER_PURCHASE:
                    result = _poolManager.Create<TimeAfterPurchaseCheck>(checkData);
                    break;
                case TIME_WITHOUT_ACTIVE_EVENTS:
                    result = _poolManager.Create<TimeWithoutActiveEventsCheck>(checkData);
                    break;
                case GONE_OFFERS:
                    // The string argument selects the offer mode for WasOfferCheck;
                    // GONE_OR_ACTIVE_OFFERS below uses the same class with "gone_or_active".
                    result = _poolManager.Create<WasOfferCheck>("gone", checkData);
                    break;
                case FOUNTAIN_SCORE:
                    result = _poolManager.Create<FountainScoreCondition>(checkData);
                    break;
                case BOUGHT_IMTERACTIBLES:
                    result = _poolManager.Create<HasInteractiveObject>(checkData);
                    break;
                case VISIBLE_INTERACTIBLES:
                    result = _poolManager.Create<IsInteractiveObjectVisible>(checkData);
                    break;
                case GONE_OR_ACTIVE_OFFERS:
                    result = _poolManager.Create<WasOfferCheck>("gone_or_active", checkData);
                    break;
                case IS_VALENTINE_EVENT_ACTIVE:
                    // The five IS_*_EVENT_ACTIVE names share IsEventActiveCheck and differ only in
                    // the CelebrationType passed after the check data.
                    result = _poolManager.Create<IsEventActiveCheck>(checkData, CelebrationType.Valentine);
                    break;
                case IS_HALLOWEEN_EVENT_ACTIVE:
                    result = _poolManager.Create<IsEventActiveCheck>(checkData, CelebrationType.Halloween);
                    break;
                case IS_JURASSIC_HALL_EVENT_ACTIVE:
                    result = _poolManager.Create<IsEventActiveCheck>(checkData, CelebrationType.JurassicHall);
                    break;
                case IS_NEWYEAR2019_EVENT_ACTIVE:
                    result = _poolManager.Create<IsEventActiveCheck>(checkData, CelebrationType.NewYear2019);
                    break;
                case IS_VALENTINE2019_EVENT_ACTIVE:
                    result = _poolManager.Create<IsEventActiveCheck>(checkData, CelebrationType.Valentine2019);
                    break;
                case IS_POSEIDON_EVENT_STARTED:
                    // This check is keyed by an interactive object instead of a CelebrationType.
                    // The restoration_event_active_ rule below reaches the same class with the
                    // object taken from the name and with the arguments in the opposite order.
                    result = _poolManager.Create<IsRestorationEventActiveCheck>(checkData, InteractiveObjectsNames.museum_lobby_thinker);
                    break;
                case WAS_LEVEL_UP_WITHOUT_ACTIVE_EVENTS:
                    result = _poolManager.Create<WasSuccessGameWithoutEventsCheck>(checkData);
                    break;
                case WAS_LEVEL_UP_WHILE_VALENTINE_EVENT:
                    result = _poolManager.Create<WasSuccessGameWhileEventCheck>(checkData, CelebrationType.Valentine);
                    break;
                case WAS_LEVEL_UP_WHILE_HALLOWEEN_EVENT:
                    result = _poolManager.Create<WasSuccessGameWhileEventCheck>(checkData, CelebrationType.Halloween);
                    break;
                case WAS_LEVEL_UP_WHILE_NEWYEAR2019_EVENT:
                    result = _poolManager.Create<WasSuccessGameWhileEventCheck>(checkData, CelebrationType.NewYear2019);
                    break;
                case WAS_LEVEL_UP_WHILE_POSEIDON_RESTORATION_EVENT:
                    // The Poseidon and dino level-up checks each have their own class instead of
                    // WasSuccessGameWhileEventCheck, and only the Poseidon one receives an extra
                    // argument.
                    result = _poolManager.Create<WasSuccessGameWhilePoseidonRestorationEventCheck>(checkData, InteractiveObjectsNames.museum_lobby_thinker);
                    break;
                case WAS_LEVEL_UP_WHILE_DINO_EVENT:
                    result = _poolManager.Create<WasSuccessGameWhileJurassicHallEventCheck>(checkData);
                    break;
                case ITEMS_FOR_VALENTINE_EVENT:
                    // Item-count checks wrap the celebration type in a CelebrationTypeInfo instead
                    // of passing the bare enum as the event checks do.
                    result = _poolManager.Create<PlayerItemsCountForEvent>(checkData, new CelebrationTypeInfo(CelebrationType.Valentine, string.Empty));
                    break;
                case WAS_LEVEL_UP_WHILE_VALENTINE2019_EVENT:
                    result = _poolManager.Create<WasSuccessGameWhileEventCheck>(checkData, CelebrationType.Valentine2019);
                    break;
                case ITEMS_FOR_DINO_EVENT:
                    result = _poolManager.Create<PlayerItemsCountForEvent>(checkData, new CelebrationTypeInfo(CelebrationType.JurassicHall, string.Empty));
                    break;
                case ITEMS_FOR_HALLOWEEN_EVENT:
                    result = _poolManager.Create<PlayerItemsCountForEvent>(checkData, new CelebrationTypeInfo(CelebrationType.Halloween, string.Empty));
                    break;
                case ITEMS_FOR_NEWYEAR2019_EVENT:
                    result = _poolManager.Create<PlayerItemsCountForEvent>(checkData, new CelebrationTypeInfo(CelebrationType.NewYear2019, string.Empty));
                    break;
                case ITEMS_FOR_VALENTINE2019_EVENT:
                    result = _poolManager.Create<PlayerItemsCountForEvent>(checkData, new CelebrationTypeInfo(CelebrationType.Valentine2019, string.Empty));
                    break;
                case DAY_OF_WEEK_BITMASK:
                    result = _poolManager.Create<DayOfWeekBitmaskCheck>(checkData);
                    break;
                case QUEST_COMPLETED:
                    result = _poolManager.Create<QuestCompleteCheck>(checkData);
                    break;
                case ANY_UPDATE:
                    result = _poolManager.Create<AnyUpdateCheck>(checkData);
                    break;
                case ANY_EVENT_FINISHED:
                    result = _poolManager.Create<AnyEventFinishedCheck>(checkData);
                    break;
                case ANY_OFFER_IS_SHOWN:
                    result = _poolManager.Create<AnyOfferIsShownCheck>(checkData);
                    break;
                case LIVES_BECAME:
                    result = _poolManager.Create<LivesBecameCheck>(checkData);
                    break;
                case MAX_LEVEL_REACHED:
                    result = _poolManager.Create<MaxLevelReachedCheck>(checkData);
                    break;
                case CheckNameUtcTime:
                    result = _poolManager.Create<UtcTimeCheck>(checkData);
                    break;
                case NO_ACTIVE_CELEBRATIONS:
                    result = _poolManager.Create<NoActiveCelebrationsCheck>(checkData);
                    break;
                case NO_ACTIVE_CELEBRATION_WITH_TAG:
                    result = _poolManager.Create<NoActiveCelebrationWithTagCheck>(checkData);
                    break;
            }

            // Timed-event rule: last_start_time_<suffix> picks the start time and
            // last_end_time_<suffix> picks the end time, and the suffix selects the celebration.
            // For example, "last_end_time_halloween" gives EventTimeTypes.EndTime with
            // CelebrationType.Halloween.
            if (result == null)
            {
                // A name can begin with at most one of these two prefixes, so at most one loop
                // pass assigns result.
                Dictionary<string, EventTimeTypes> prefixes = new Dictionary<string, EventTimeTypes>
                {
                    {"last_start_time_", EventTimeTypes.StartTime},
                    {"last_end_time_", EventTimeTypes.EndTime}
                };

                foreach (KeyValuePair<string, EventTimeTypes> pair in prefixes)
                {
                    string prefix = pair.Key;
                    var timeEvent = pair.Value;

                    // The null test comes first because calling StartsWith on a null name would
                    // throw.
                    if (checkData.name != null && checkData.name.StartsWith(prefix))
                    {
                        try
                        {
                            string postfix = checkData.name.Substring(prefix.Length);

                            // "any", in any letter case, is handled before parsing and passes
                            // CelebrationType.None.
                            if (string.Compare(postfix, "any", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                result = _poolManager.Create<LastEventTimeDelay>(CelebrationType.None, checkData,
                                    timeEvent);
                            }
                            else
                            {
                                // The parse ignores case, so "halloween" and "HALLOWEEN" both give
                                // CelebrationType.Halloween. Enum.Parse also accepts a numeric
                                // string. An unknown suffix throws, and the catch below leaves
                                // result null.
                                CelebrationType eventType =
                                    (CelebrationType) Enum.Parse(typeof(CelebrationType), postfix, true);
                                result = _poolManager.Create<LastEventTimeDelay>(eventType, checkData, timeEvent);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Same rule as the block above for the force_ prefixes, producing
            // LastEventTimeDelayForce. A name such as "force_last_end_time_any" does not start
            // with "last_end_time_", so it can match only here.
            if (result == null)
            {
                var prefixes = new Dictionary<string, EventTimeTypes>
                {
                    {"force_last_start_time_", EventTimeTypes.StartTime},
                    {"force_last_end_time_", EventTimeTypes.EndTime}
                };
                foreach (KeyValuePair<string, EventTimeTypes> pair in prefixes)
                {
                    string prefix = pair.Key;
                    var timeEvent = pair.Value;

                    if (checkData.name != null && checkData.name.StartsWith(prefix))
                    {
                        try
                        {
                            string postfix = checkData.name.Substring(prefix.Length);

                            if (string.Compare(postfix, "any", StringComparison.OrdinalIgnoreCase) == 0)
                            {
                                result = _poolManager.Create<LastEventTimeDelayForce>(CelebrationType.None, checkData,
                                    timeEvent);
                            }
                            else
                            {
                                CelebrationType eventType =
                                    (CelebrationType) Enum.Parse(typeof(CelebrationType), postfix, true);
                                result = _poolManager.Create<LastEventTimeDelayForce>(eventType, checkData, timeEvent);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            // Finished-event rule: the exact name "event_finished" yields EventFinishedCheck for
            // CelebrationType.None. A longer name drops one separator character after the prefix
            // and parses the remainder.
            if (result == null)
            {
                const string prefix = "event_finished";
                if (checkData.name != null && checkData.name.StartsWith(prefix))
                {
                    try
                    {
                        var postfix = checkData.name.Substring(prefix.Length);
                        if (postfix.Length == 0)
                        {
                            result = _poolManager.Create<EventFinishedCheck>(CelebrationType.None, checkData);
                        }
                        else
                        {
                            // For "event_finished_halloween" the postfix is "_halloween", and
                            // Substring(prefix.Length + 1) skips the underscore so that
                            // "halloween" is parsed. "any_event_finished" never gets here, because
                            // the switch resolves it and it does not start with this prefix.
                            var eventType = (CelebrationType)Enum.Parse(typeof(CelebrationType), checkData.name.Substring(prefix.Length + 1), true);
                            result = _poolManager.Create<EventFinishedCheck>(eventType, checkData);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Launch-count rule: everything after total_launches_count_ becomes the Tag, passed
            // before the check data to LaunchesCountCondition. An exception from building the Tag
            // or the check leaves result null.
            if (result == null && checkData.name != null && checkData.name.StartsWith(TOTAL_LAUNCHES_COUNT_PREFIX))
            {
                try
                {
                    string postfix = checkData.name.Substring(TOTAL_LAUNCHES_COUNT_PREFIX.Length);
                    result = _poolManager.Create<LaunchesCountCondition>(new Tag(postfix), checkData);
                }
                catch (Exception)
                {
                }
            }

            // The three restoration rules parse the suffix case-insensitively as an
            // InteractiveObjectsNames member and differ only in the check class they create.
            if (result == null)
            {
                const string prefix = "restoration_counter_";
                if (checkData.name != null && checkData.name.StartsWith(prefix))
                {
                    try
                    {
                        // For example, "restoration_counter_museum_lobby_thinker" parses to
                        // InteractiveObjectsNames.museum_lobby_thinker; a suffix that names no
                        // member throws and is swallowed.
                        var eventType =
                            (InteractiveObjectsNames)Enum.Parse(typeof(InteractiveObjectsNames),
                                checkData.name.Substring(prefix.Length), true);
                        result = _poolManager.Create<RestorationCounter>(eventType, checkData);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (result == null)
            {
                const string prefix = "restoration_event_active_";
                if (checkData.name != null && checkData.name.StartsWith(prefix))
                {
                    try
                    {
                        var eventType =
                            (InteractiveObjectsNames)Enum.Parse(typeof(InteractiveObjectsNames),
                                checkData.name.Substring(prefix.Length), true);
                        result = _poolManager.Create<IsRestorationEventActiveCheck>(eventType, checkData);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (result == null)
            {
                // "restoration_event_was_started_" does not begin with
                // "restoration_event_active_", so only this rule can match such a name.
                const string prefix = "restoration_event_was_started_";
                if (checkData.name != null && checkData.name.StartsWith(prefix))
                {
                    try
                    {
                        var eventType =
                            (InteractiveObjectsNames)Enum.Parse(typeof(InteractiveObjectsNames),
                                checkData.name.Substring(prefix.Length), true);
                        result = _poolManager.Create<IsRestorationEventWasStartedCheck>(eventType, checkData);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Null here means the name matched no rule or every matching rule failed; the caller
            // gets no error detail, because the exceptions were discarded.
            return result;
        }
    }
}
