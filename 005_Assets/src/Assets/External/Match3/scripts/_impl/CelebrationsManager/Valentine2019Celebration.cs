/*
 * Runs the Valentine 2019 timed celebration, which is paid in Hearts2019 currency and built on the
 * purchased-item celebration base. The constructor sets the prefixes, music, match-3 mechanics,
 * currency list and carousel window, and builds the intro tutorial. The base class drives the
 * lifecycle through the Internal overrides. Starting turns on the event mechanics, music and three
 * match-3 background overrides, and last call, inactivity and stop turn parts of them off again. A
 * non-forced stop also soft-stops the story chain and queues the end window, and
 * IsEndingInProgress stays true until that window's scenario finishes. Item purchases are wrapped
 * in a save transaction that opens on buying and closes on the resting state.
 */
namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Linq;
	using Assets.scripts.Common.Chains;
	using Assets.scripts.Common.Scenarios.Global;
	using Assets.scripts.Common.Scenarios.Global.Commands;
	using Assets.scripts.Common.Scenarios.Global.Conditions;
	using Assets.scripts.Common.Scenarios.Global.Priority;
	using Assets.scripts.Common.Scenarios.Global.Scenarios;
	using Assets.scripts.Common.Scenarios.Tutorial;
	using Assets.scripts.Common.States.Narrative;
	using Common;
	using Common.M3Backgrounds;
	using WelriNex;
	using Fungus;
	using global::Match3;
	using Match3Museum;
	using UnityEngine;
	using _api.Celebrations;

	public class Valentine2019Celebration : BaseHandlePurchasedItemCelebration, IValentine2019Celebration
	{
		private readonly IEventMusicSeeker _musicSeeker;
		/// <summary>
		/// Shared by HandleStartItemBuying and OnRestingState, so the transaction that is stopped
		/// is the same one that was started.
		/// </summary>
		private readonly ITransactionHolder _transactionHolderForRewards = new EmptyTransactionHolder();
		private readonly IM3BackgroundsHolder _m3BackgroundsHolder;
		/// <summary>
		/// Set on a non-forced stop and cleared only when the queued end window's scenario
		/// finishes; it is exposed as IsEndingInProgress.
		/// </summary>
		private bool _isReadyToShowEndWindow;
		private readonly IScenariosQueue _scenariosQueue;
		private readonly IOutOfMovesHelper _outOfMovesHelper;
		private LogicAtomWindow _logicAtomWindowForRewards;
		private CurrencyItemType _currencyRewardType;
		private readonly IActivatedM3Mechanics _activatedM3Mechanics;

		/// <summary>
		/// Passes Hearts2019 to the base both as the celebration currency and as its name string,
		/// together with CelebrationType.Valentine2019.
		/// </summary>
		public Valentine2019Celebration(
			IServerTimeLoader serverTimeLoader,
			IAdManager adManager,
			IQuavinorLogger erebusLogger,
			IGameInitializator initializator,
			ISaveManager saveManager,
			IGameLoop gameLoop,
			IServerVariablesLoader serverVariablesLoader, ICoroutine coroutine,
			IPlayerWallet playerWallet, IPlayerProgress playerProgress, IPoolManager poolManager, IFlowchart flowchart,
			IEventsRewardConfig eventsRewardConfig, ICelebrationRewardsManager celebrationRewardsManager,
			IObjectivesManager objectivesManager, IProgressConfig progressConfig, IUIManager uiManager,
			IResourcesManager resourcesManager, ILocationMap locationMap,
			IAudioManager audioManager, ICelebrationsConfig config, ICharactersCustomizationManager customizationManager,
			IChainsFilterAggregator chainsFilterAggregator, IConditionsManager conditionsManager,
			IScenariosQueue scenariosQueue, INarrativeStatesModel narrativeStatesModel,
			IFinishedTutorialsManager finishedTutorialsManager, IMatch3LevelManager levelManager,
			ISyncState syncState,
			IM3BackgroundsHolder m3BackgroundsHolder, IOutOfMovesHelper outOfMovesHelper) :
				base(
					serverTimeLoader, adManager,
					erebusLogger, initializator, saveManager,
					gameLoop, serverVariablesLoader, coroutine, playerWallet, playerProgress, poolManager,
					CurrencyItemType.Hearts2019, CurrencyItemType.Hearts2019.ToString(), CelebrationType.Valentine2019,
					string.Empty, flowchart, eventsRewardConfig, celebrationRewardsManager,
					objectivesManager, progressConfig, resourcesManager, uiManager,
					locationMap, config,
					chainsFilterAggregator, conditionsManager,
					scenariosQueue, narrativeStatesModel, finishedTutorialsManager, levelManager,
					syncState)
		{
			UserProfileCelebrationPrefix = "valentine_2019_";
			VariablesCelebrationPrefix = "valentine_2019_";
			FlowchartCelebrationPrefix = "valentine_2019_";
			_m3BackgroundsHolder = m3BackgroundsHolder;
			_scenariosQueue = scenariosQueue;
			_outOfMovesHelper = outOfMovesHelper;
			// The music is started and stopped only by the lifecycle overrides below.
			_musicSeeker = new EventMusicSeeker(audioManager, "Audio/ambience/m_main_loop_valentine2019");
			// Created once from the config resource; StartEventInternal enables it, and the stop,
			// last-call and inactive overrides disable it.
			_activatedM3Mechanics = _poolManager.Create<BaseActivatedM3Mechanics>(
				"Match3/configs/Valentine2019MechanicsConfig",
				"m3_reward_valentine2019");
			// A single currency entry, with Hearts2019 in all four of its slots.
			Currencies = new ReadOnlyCollection<CasualCurrency>(
				new List<CasualCurrency>
				{
					new CasualCurrency(CurrencyItemType.Hearts2019, CurrencyItemType.Hearts2019, CurrencyItemType.Hearts2019, CurrencyItemType.Hearts2019)
				});
			CarouselWindow = LogicAtomWindow.ADD_HEARTS_2019_WINDOW;
			IsCarouselTutorialNeeded = true;
			// Runs during construction, so TutorialScenariosList already holds the tutorial when
			// the object is returned; it uses _poolManager and _progressConfig, which the base
			// constructor has already set.
			CreateTutorial();
		}

		public override bool IsEndingInProgress { get { return _isReadyToShowEndWindow; } }


		public override void CreateTutorial()
		{
			base.CreateTutorial();
			var awardCurrencyItem = CurrencyItemType.Hearts2019;
			// The award stays 0 when chapter 0 has no levels or its first level has no stages.
			// Otherwise it is the first stage's _amountStartForComplete; for example, 50 gives 50
			// hearts and passes "50" as the text parameter of step two.
			var awardCurrencyAmount = 0;
			var levelsInfo = _progressConfig.GetLevelsInfoByChapter(StoryChainType.Valentine2019Event, 0);
			if (levelsInfo.Length > 0)
			{
				var info = levelsInfo[0];
				if (info.Stages != null && info.Stages.Count > 0)
				{
					awardCurrencyAmount = info.Stages[0]._amountStartForComplete;
				}
			}

			// The six commands built below go into one composite in this order: start window,
			// intro flowchart block, pointer to the HUD event button, heart award, pointer to the
			// currency in the event window, and then the optional buy pointer.
			var showWindowScenario = _poolManager
				.Create<ShowWindowScenarioCommand>(LogicAtomWindow.VALENTINE_2019_START_WINDOW,
					new Dictionary<TypeOfParam, object>(),
					true);
			var actTutorialScenario =
				_poolManager.Create<PlayBlockInFlowchartScenarioCommand>("Valetine_2019_Intro");
			var pointHudIconScenario =
				_poolManager.Create<PointOnUIElementScenarioCommand>(
					new TutorialStepData
					{
						useArrow = true,
						stepText = "valentine2019_event_tutorial_step1",
						isCloseWindowByTap = false,
						arrowOffset = new Vector3(-0.5f, 0.5f, 0),
						tutorPanelPos = new Vector3(0, -430, 0),
						areaScale = new Vector3(40, 40, 0),
						EnabledButton = new TutorialButtonInfo(EventSources.HUD_OPEN_EVENT, (int)CelebrationType),
						angle = 225,
						PrefabOverride = "Valentine2019EventTutorial"
					},
					LogicAtomWindow.HUD,
					EventSources.HUD_OPEN_EVENT,
					new List<EventSources>(),
					(int)CelebrationType);
			var awardCurrencyScenario =
				_poolManager.Create<AddMoneyScenarioCommand>(awardCurrencyItem, awardCurrencyAmount, "valentine2019_event_initial_reward");
			var firstStoryArtifactScenario =
				_poolManager.Create<PrePointOnUIElementScenarioCommand>(
					new TutorialStepData
					{
						useArrow = true,
						stepText = "valentine2019_event_tutorial_step2",
						stepTextParams = new List<string>
						{
							awardCurrencyAmount.ToString()
						},
						isCloseWindowByTap = true,
						arrowOffset = new Vector3(-0.5f, 0.5f, 0),
						tutorPanelPos = new Vector3(0, -430, 0),
						areaScale = new Vector3(40, 30, 0),
						EnabledButton = new TutorialButtonInfo(EventSources.WND_TUTORIAL_BTN_CLOSE),
						angle = 225,
						PrefabOverride = "Valentine2019EventTutorial"
					},
					LogicAtomWindow.VALENTINE_2019_WINDOW,
					EventSources.WND_CELEBRATION_CURRENCY,
					new List<EventSources>(),
					0);
			// The pointer to the buy button is shown only if a first item exists that is available
			// for purchase and not yet bought.
			var actBuyFirstItemOnClick =
				_poolManager.Create<ConditionalScenarioCommand>(
					new FuncOneTimeCondition(
						() => PurchasableItems.Count > 0 && PurchasableItems[0].IsAvailableForPurchase
																							&& !PurchasableItems[0].IsBought),
					_poolManager.Create<PointOnUIElementScenarioCommand>(
						new TutorialStepData
						{
							useArrow = true,
							stepText = "valentine2019_event_tutorial_step3",
							isCloseWindowByTap = true,
							arrowOffset = new Vector3(-0.5f, 0.5f, 0),
							tutorPanelPos = new Vector3(0, 0, 0),
							areaScale = new Vector3(50, 40, 0),
							EnabledButton = new TutorialButtonInfo(EventSources.WND_CELEBRATION_BUY_ITEM),
							angle = 225,
							PrefabOverride = "Valentine2019EventTutorial"
						},
						LogicAtomWindow.VALENTINE_2019_WINDOW,
						EventSources.WND_CELEBRATION_BUY_ITEM,
						new List<EventSources>(),
						0));
			var tutorialCompositeScenario =
				_poolManager.Create<TutorialCompositeScenario>(new ScenarioId("valentine_2019_tutorial"),
					new List<IScenarioCommand>
				{
					showWindowScenario,
					actTutorialScenario,
					pointHudIconScenario,
					awardCurrencyScenario,
					firstStoryArtifactScenario,
					actBuyFirstItemOnClick
				});
			// The tutorial waits until the HUD is the top window, no level is loading and the
			// narrative state is Story.
			TutorialScenariosList.Add(new ExtendedScenario(tutorialCompositeScenario,
				new MultiplePopupCondition(new List<IScenarioCondition>
				{_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
				_poolManager.Create<NoLoadingLevelCondition>(),
				_poolManager.Create<NarrativeStateCondition>(NarrativeStateTypes.Story)})));
		}

		public override StoryChainType StoryChainType { get { return StoryChainType.Valentine2019Event; } }

		public override bool HasResourcesInHUD { get { return true; } }

		protected override string EndingEventBlockName
		{
			get { return "Valentine_2019_End"; }
		}

		public override string CelebrationNameKey
		{
			get { return "valentine_2019_event_popup_header"; }
		}

		public override string CelebrationMainImageName
		{
			get { return "time-event-image-valentie19"; }
		}

		public override string EventId
		{
			get { return "valentine2019"; }
		}

		/// <summary>
		/// Returns false for an empty item list, and true as soon as any item is still unbought.
		/// </summary>
		protected override bool IsAnyGoodsOnSale()
		{
			return PurchasableItems.Any(i => !i.IsBought);
		}

		protected override bool IsAnyPossiblePurchases()
		{
			var items = PurchasableItems;
			var notBoughtItems = items.Where(t => !t.IsBought).ToList();
			var isAnyCheaperThenSoft = false;
			if (notBoughtItems.Any())
			{
				foreach (var item in notBoughtItems)
				{
					if (_playerWallet.CanSpend(CurrencyPack.FromItem(CurrencyItem.FromAnotherItem(item.Price))))
					{
						isAnyCheaperThenSoft = true;
					}
					break;
				}
			}

			// Apart from the price check, a purchase is also counted as possible when any reward
			// in RewardInfoList is still untaken and can be taken; an empty reward list adds
			// nothing.
			return isAnyCheaperThenSoft
							|| (RewardInfoList.Any()
							&& RewardInfoList.Any(t => !t.IsTaken && t.CanTakeReward));
		}

		protected override int GetBoughtItemsCount()
		{
			return PurchasableItems.Count(t => t.IsBought);
		}


		public override LogicAtomWindow LogicAtomWindowForRewards { get { return LogicAtomWindow.VALENTINE_2019_WINDOW; } }

		public override CurrencyItemType CurrencyRewardType { get { return CurrencyItemType.Hearts2019; } }

		/// <summary>
		/// Opens the save transaction before an item purchase. It stays open until OnRestingState
		/// stops it with the same holder.
		/// </summary>
		public override void HandleStartItemBuying()
		{
			_saveManager.StartTransaction(_transactionHolderForRewards);
		}

		protected override void OnRestingState()
		{
			_saveManager.StopTransaction(_transactionHolderForRewards);
		}

		/// <summary>
		/// A forced stop skips the story-chain soft stop and the end window, and leaves
		/// IsEndingInProgress unchanged. Both paths then disable the mechanics, stop the music, run
		/// the base stop and remove the backgrounds.
		/// </summary>
		protected override void EnterStopInternal(bool force = false)
		{
			if (!force)
			{
				// Set before the window is queued, so IsEndingInProgress is already true while the
				// end window waits in the queue.
				_isReadyToShowEndWindow = true;
				_flowchart.SoftStopStoryChain(StoryChainType.Valentine2019Event, EndingEventBlockName);
				// Открываем окно конца через очередь, чтоб простая экха (и прочие попупы, на которые может быть соименен флоучарт, нарпимер карусели) отработали без наложений
				var endWindowScenario = _poolManager.Create<ShowWindowScenario>(LogicAtomWindow.VALENTINE_2019_END_WINDOW,
					new Dictionary<TypeOfParam, object> { { TypeOfParam.Action, _flowchart.GetBooleanVariable("valentine_2019_success_final") } },
					true);
				// Subscribed before queuing so that the flag is cleared whenever this window
				// scenario finishes.
				endWindowScenario.Finished += HandleEndWindowClosed;
				// Queued at Level5 priority; it shows only while the HUD is on top and no level is
				// loading.
				_scenariosQueue.AddScenario(
					new ExtendedScenario(
						endWindowScenario,
						new MultiplePopupCondition(new List<IScenarioCondition>()
						{
							_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
							_poolManager.Create<NoLoadingLevelCondition>()
						}),
						new ScenarioPriority(UIQueuePriority.Level5)));
			}
			_activatedM3Mechanics.Disable();
			_musicSeeker.StopMainMusic();
			base.EnterStopInternal(force);
			// Removes the same three overrides, by name and value 2, that StartEventInternal adds.
			_m3BackgroundsHolder.RemoveBackgroundOverride(new M3Background("valentine9_m3_bg_1", 2));
			_m3BackgroundsHolder.RemoveBackgroundOverride(new M3Background("valentine9_m3_bg_2", 2));
			_m3BackgroundsHolder.RemoveBackgroundOverride(new M3Background("valentine9_m3_bg_3", 2));
		}

		/// <summary>
		/// Unsubscribes from the finished scenario so the handler runs once per queued window, then
		/// ends the ending phase.
		/// </summary>
		private void HandleEndWindowClosed(object sender, EventArgs eventArgs)
		{
			((IScenario)sender).Finished -= HandleEndWindowClosed;
			_isReadyToShowEndWindow = false;
		}

		/// <summary>
		/// Calls the base first, then turns on the mechanics, the music and the background
		/// overrides.
		/// </summary>
		protected override void StartEventInternal()
		{
			base.StartEventInternal();
			_activatedM3Mechanics.Enable();
			_musicSeeker.StartMainMusic();
			_m3BackgroundsHolder.AddBackgroundOverride(new M3Background("valentine9_m3_bg_1", 2));
			_m3BackgroundsHolder.AddBackgroundOverride(new M3Background("valentine9_m3_bg_2", 2));
			_m3BackgroundsHolder.AddBackgroundOverride(new M3Background("valentine9_m3_bg_3", 2));
		}

		/// <summary>
		/// Last call turns the event mechanics off but leaves the music playing.
		/// </summary>
		protected override void EnterLastCallInternal()
		{
			base.EnterLastCallInternal();
			_activatedM3Mechanics.Disable();
		}

		/// <summary>
		/// Only the music is restarted here; the mechanics are not re-enabled.
		/// </summary>
		protected override void ContinueEventWhenTimeIsOverForPlayerInternal()
		{
			base.ContinueEventWhenTimeIsOverForPlayerInternal();
			_musicSeeker.StartMainMusic();
		}

		/// <summary>
		/// Stops the music and the mechanics; this override leaves the background overrides alone.
		/// </summary>
		protected override void EnterInactiveForPlayerInternal(bool force)
		{
			base.EnterInactiveForPlayerInternal(force);
			_musicSeeker.StopMainMusic();
			_activatedM3Mechanics.Disable();
		}
	}
}
