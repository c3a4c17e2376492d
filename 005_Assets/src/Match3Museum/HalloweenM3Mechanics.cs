/*
 * Adds a bat-collecting side objective to match-3 levels while enabled. Before objectives load on
 * a Main or Random chain level, it may append an accumulate objective for bats. When a level
 * starts with that objective, it reads the per-level bat cap, copies the awarded item types from
 * config and subscribes to three destroyed-item events. In each destruction batch it resets a
 * batch counter and adds one bat per qualifying destroyed item to the removal and fly-to-HUD
 * dictionaries. At the end of the batch it swaps explosion effects for bat variants. When the
 * level finishes, it pays the collected bats on a win, unsubscribes and drops the objective.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.States;
using Common;
using Match3;

namespace Match3Museum
{
	public class HalloweenM3Mechanics : IHalloweenM3Mechanics, IActivatedM3Mechanics
	{
		private readonly IObjectivesHandler _objectivesHandler;
		private readonly IMatch3ObjectivesManager _objectivesManager;
		private readonly IMatch3LevelManager _levelManager;
		private readonly IPoolManager _poolManager;
		private readonly IPlayerWallet _playerWallet;
		private readonly IHalloweenM3MechanicsConfig _config;
		private readonly IOutOfMovesHelper _outOfMovesHelper;
		private readonly INotificationsManager<M3GameNotifications> _notificationsManager;
		private readonly ILevelDownloadingManager _levelDownloadingManager;
		private readonly IParamsStorage _paramsStorage;
		private readonly ICelebrationTagManager _celebrationTagManager;

		private bool _isEnabled;
		private bool _countBonusItems;
		private int _bonusItemsCount;
		private int _totalItemsCollected;

		/// <summary>
		/// Replaced at each start of a level with the objective, from the "max_bats_per_level"
		/// param, which falls back to 250.
		/// </summary>
		private int _maxBatsPerLevel = 250;

		private ItemDescription _bonusItemDescription;
		private IMatch3Objective _curObjective;
		private ItemType _bonusItemType;
		private bool _isInProgress;
		/// <summary>
		/// Cleared and refilled from config at each level start. A destroyed item counts only if
		/// its Layer2Item is in this set.
		/// </summary>
		private HashSet<ItemType> _awardedItemTypes = new HashSet<ItemType>();

		private CelebrationTypeInfo _typeInfo;

		public HalloweenM3Mechanics(
			IObjectivesHandler objectivesHandler,
			IMatch3ObjectivesManager objectivesManager,
			IPoolManager poolManager,
			IPlayerWallet playerWallet,
			IMatch3LevelManager levelManager,
			IOutOfMovesHelper outOfMovesHelper,
			IHalloweenM3MechanicsConfig config,
			INotificationsManager<M3GameNotifications> notificationsManager,
			ILevelDownloadingManager levelDownloadingManager,
			IParamsStorage paramsStorage, 
			ICelebrationTagManager celebrationTagManager,
			CelebrationTypeInfo typeInfo)
		{
			_objectivesHandler = objectivesHandler;
			_objectivesManager = objectivesManager;
			_poolManager = poolManager;
			_playerWallet = playerWallet;
			_levelManager = levelManager;
			_config = config;
			_notificationsManager = notificationsManager;
			_levelDownloadingManager = levelDownloadingManager;
			_paramsStorage = paramsStorage;
			_celebrationTagManager = celebrationTagManager;
			_typeInfo = typeInfo;

			_outOfMovesHelper = outOfMovesHelper;

			_bonusItemType = ItemType.m3_bat;
			_bonusItemDescription = new ItemDescription(_bonusItemType, _bonusItemType);

			// These three subscriptions last as long as the object. The destroyed-item handlers
			// are attached per level instead.
			_objectivesManager.BeforeObjectivesLoaded += DoBeforeObjectivesLoaded;
			_levelManager.MetaGameStarted += DoOnMetaGameStarted;
			_levelManager.BeforeMetaGameFinished += DoOnBeforeMetaGameFinished;
		}

		private void DoOnMetaGameStarted(object sender, System.EventArgs e)
		{
			// _curObjective is non-null only when DoBeforeObjectivesLoaded added the bat objective
			// for this level. Other levels therefore never hook the destruction events.
			if (_curObjective != null)
			{
				IDataRepository repository = _paramsStorage.GetParams(_celebrationTagManager.GetTag(_typeInfo, TagNames.Params));
				SetMaxBatsPerLevel(repository.Get("max_bats_per_level", 250));

				_isInProgress = true;

				_totalItemsCollected = 0;
				_awardedItemTypes.Clear();

				foreach (ItemType itemType in _config.AwardedItemTypes)
				{
					_awardedItemTypes.Add(itemType);
				}

				_objectivesHandler.DestroyedItemsProcessingStarted += HandleObjectiveDestroyedItemsesProcessingStarted;
				_objectivesHandler.DestroyedItemProcessing += HandleDestroyedItemsProcessing;
				_objectivesHandler.DestroyedItemsProcessingFinished += HandleObjectiveDestroyedItemsesProcessingFinished;
			}
		}

		private void HandleObjectiveDestroyedItemsesProcessingFinished(object sender,
			EventArgsGeneric<List<SlotDamageData>, TypeDamage> e)
		{
			// Only batches that produced at least one bat get their effects swapped. For example,
			// a Boom becomes Boom_bats, and effects outside the four listed cases stay unchanged.
			if (_bonusItemsCount > 0)
			{
				foreach (SlotDamageData slotDamageData in e.SomeFirstObject)
				{
					switch (slotDamageData.damageEffect)
					{
						case TypeOfEffect.Boom:
							slotDamageData.damageEffect = TypeOfEffect.Boom_bats;
							break;
						case TypeOfEffect.BigBoom:
							slotDamageData.damageEffect = TypeOfEffect.BigBoom_bats;
							break;
						case TypeOfEffect.BigBadaBoom:
							slotDamageData.damageEffect = TypeOfEffect.BigBadaBoom_bats;
							break;
						case TypeOfEffect.SmallBoom:
							slotDamageData.damageEffect = TypeOfEffect.SmallBoom_bats;
							break;
					}
				}
			}
		}

		private void DoOnBeforeMetaGameFinished(object sender, EventArgsGeneric<GameResultType, bool> e)
		{
			_isInProgress = false;
			// Bats are paid only on a win, in the amount the objective accumulated. For example,
			// 37 collected bats are passed as CurrencyItemsHelper.FromBats(37).
			if (e.SomeFirstObject == GameResultType.Win && _curObjective != null)
			{
				_playerWallet.Add(CurrencyItemsHelper.FromBats(_curObjective.AmountCollected), CurrencyDiffMetaData.Default, true);
			}

			_objectivesHandler.DestroyedItemProcessing -= HandleDestroyedItemsProcessing;
			_objectivesHandler.DestroyedItemsProcessingStarted -= HandleObjectiveDestroyedItemsesProcessingStarted;
			_objectivesHandler.DestroyedItemsProcessingFinished -= HandleObjectiveDestroyedItemsesProcessingFinished;

			_curObjective = null;
		}

		private void DoBeforeObjectivesLoaded(object sender, EventArgsGeneric<List<IMatch3Objective>> e)
		{
			if (_isEnabled)
			{
				if (_levelDownloadingManager.ChainType == LevelChainType.Main || _levelDownloadingManager.ChainType == LevelChainType.Random)
				{
					// Adds the bat objective only if no existing objective is of accumulate type
					// and none targets bats. An empty list passes this check. In every other case,
					// including when disabled or on another chain, _curObjective ends up null.
					if (e.SomeObject.All(o => o.TypeObjective != TypeObjective.accumulate && o.ItemType != _bonusItemType))
					{
						_curObjective = _poolManager.Create<AccumulateItemsObjective>(_bonusItemType,
							CurrencyItemType.Bats);
						// Appending to the event's list puts the objective among the level's
						// objectives. The return skips the reset below.
						e.SomeObject.Add(_curObjective);
						return;
					}
				}
			}

			_curObjective = null;
		}

		private M3GameNotifications GetNotificationType()
		{
			// Picks one of three appearance notifications from the frame count. For example, frame
			// 1000 gives 1000 % 3 = 1, which selects bats_appear02.
			switch (UnityEngine.Time.frameCount % 3)
			{
				case 0:
					return M3GameNotifications.bats_appear01;
				case 1:
					return M3GameNotifications.bats_appear02;
				default:
					return M3GameNotifications.bats_appear03;
			}
		}

		private void HandleDestroyedItemsProcessing(object sender,
			EventArgsGeneric<SlotDamageData, ISlot, Dictionary<ItemDescription, int>,
				Dictionary<ItemDescription, List<MovedToHudData>>> e)
		{
			SlotDamageData slotDamageData = e.Object1;

			ISlot slot = e.Object2;
			Dictionary<ItemDescription, int> itemsWillRemove = e.Object3;
			Dictionary<ItemDescription, List<MovedToHudData>> itemsWillAnimation = e.Object4;

			// An item yields a bat only when all of these hold: item and damage hp are both 0, the
			// item is not a dummy, isBottom is false, counting is on for this batch, the cap is
			// not reached, objectives are not all done, and its Layer2Item is awarded. With a cap
			// of 250, the 251st qualifying item gets nothing.
			if (slotDamageData.item != null && slotDamageData.item.Hp == 0 && slotDamageData.hp == 0 && !slotDamageData.item.IsDummy() && _countBonusItems && _maxBatsPerLevel > _totalItemsCollected
				&& !slotDamageData.isBottom && !_objectivesManager.IsAllObjectivesDone
				&& _awardedItemTypes.Contains(slotDamageData.item.Layer2Item)
				)
			{
				_bonusItemsCount++;
				_totalItemsCollected++;

				_notificationsManager.RaiseEvent(GetNotificationType());

				// The dictionaries come from the event. Each entry is created empty before use, so
				// every bat adds one to the removal count and one animation entry from its slot.
				if (!itemsWillRemove.ContainsKey(_bonusItemDescription))
				{
					itemsWillRemove[_bonusItemDescription] = 0;
				}

				itemsWillRemove[_bonusItemDescription] = itemsWillRemove[_bonusItemDescription] + 1;

				if (!itemsWillAnimation.ContainsKey(_bonusItemDescription))
				{
					itemsWillAnimation[_bonusItemDescription] = new List<MovedToHudData>();
				}

				itemsWillAnimation[_bonusItemDescription].Add(new MovedToHudData(slot, null));
			}
		}

		private void HandleObjectiveDestroyedItemsesProcessingStarted(object sender, EventArgsGeneric<List<SlotDamageData>, TypeDamage> e)
		{
			TypeDamage match3ObjectiveTypeDamage = e.SomeSecondObject;

			// Bats count in this batch only if bats are still an objective item and the damage
			// flags include SpecialDestroyAnimation.
			_countBonusItems = _objectivesManager.IsObjectiveItem(_bonusItemType) &&
							   ((match3ObjectiveTypeDamage & TypeDamage.SpecialDestroyAnimation) > 0);
			_bonusItemsCount = 0;
		}

		public void Enable()
		{
			_isEnabled = true;
		}

		public void Disable()
		{
			_isEnabled = false;
			// Disabling also sets the Halloween don't-give-up state, which Enable does not undo.
			_outOfMovesHelper.SetDontGiveUpState(DontGiveUpType.Halloween, true);
		}

		private void SetMaxBatsPerLevel(int maxBatsPerLevel)
		{
			_maxBatsPerLevel = maxBatsPerLevel;
		}

		/// <summary>
		/// Leaves all per-level state untouched; the level start and finish handlers do that
		/// clearing.
		/// </summary>
		public void Reset()
		{
		}
	}
}
