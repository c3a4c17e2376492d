/*
 * Builds the ordered command lists for the Halloween celebration by overriding the base class's
 * per-state hooks: reset, launch, run, last call, ending and dispose. Each command comes from the
 * pool manager with its state-specific arguments. Most tags come from the celebration tag manager,
 * keyed by this type info and a TagNames entry, so activating and deactivating one feature use the
 * same tag. Launch and run turn on music, mechanics, backgrounds and the ad manager. Run and last
 * call also register currency, chains, rewards and HUD resources, and ending tears these down and
 * shows the end window.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts._ipml.Audio.Music;
using Assets.scripts.Common;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Carousel;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.EventResources;
using Assets.scripts.Common.M3Backgrounds;
using Assets.scripts.Common.Reminder;
using Assets.scripts.Common.Scenarios.Global.Builder;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Priority;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Assets.scripts.Common.States;
using Assets.scripts.Common.Tutorial;
using Fungus;
using Match3;
using Match3Museum;

namespace Common.Celebrations
{
	public class HalloweenStatesFactory : BaseCelebrationStatesFactory
	{
		/// <summary>
		/// Creates every command in these lists, and is also passed to the base constructor.
		/// </summary>
		private readonly IPoolManager _poolManager;
		private readonly ICelebrationTagManager _celebrationTagManager;
		/// <summary>
		/// Read lazily by the reminder's time-left delegate in the run state.
		/// </summary>
		private readonly IComplexTimersStorage _complexTimersStorage;
		/// <summary>
		/// Read lazily by the end window's action delegate in the ending state.
		/// </summary>
		private readonly IFlowchart _flowchart;
		private readonly IScenariosBuilder _scenariosBuilder;
		/// <summary>
		/// The same mechanics instance is reset, enabled or disabled depending on the state.
		/// </summary>
		private readonly IActivatedM3Mechanics _eventMechanics;
		private readonly CelebrationTypeInfo _typeInfo;

		public HalloweenStatesFactory(IPoolManager poolManager, ICelebrationTagManager celebrationTagManager,
			IComplexTimersStorage complexTimersStorage, IFlowchart flowchart, IScenariosBuilder scenariosBuilder,
			CelebrationTypeInfo typeInfo, IActivatedM3Mechanics eventMechanics)
			: base(poolManager, celebrationTagManager, typeInfo)
		{
			_poolManager = poolManager;
			_celebrationTagManager = celebrationTagManager;
			_complexTimersStorage = complexTimersStorage;
			_flowchart = flowchart;
			_scenariosBuilder = scenariosBuilder;
			_typeInfo = typeInfo;
			_eventMechanics = eventMechanics;
		}

		/// <summary>
		/// Returns commands that clear Halloween progress. They clear the chain's objectives and
		/// current task, set bats to zero, and clear the initial-reward completion mark. They also
		/// reset the actions under the active-event check, the mechanics, the tutorial, the
		/// carousel and the rewards.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToResetState()
		{
			var commands = new List<ICommand>();

			commands.Add(_poolManager.Create<ResetObjectivesForChainCommand>(StoryChainType.HalloweenEvent));
			// Resets bats to a pack built from 0. The diff metadata uses the same string key whose
			// completed mark the next command clears.
			commands.Add(_poolManager.Create<ResetCurrencyCommand>(CurrencyItemsHelper.FromBats(0),
				new CurrencyDiffMetaData("halloween_event_initial_reward")));
			commands.Add(_poolManager.Create<ResetCompletedStorageCommand>("halloween_event_initial_reward"));
			// This check name matches the one CancelActionsWithCheck uses in the ending state.
			commands.Add(_poolManager.Create<ResetAllActionsCommand>("is_halloween_event_active"));
			commands.Add(_poolManager.Create<ResetEventMechanics>(_eventMechanics));
			commands.Add(_poolManager.Create<ResetTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
			commands.Add(_poolManager.Create<ResetCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
			commands.Add(_poolManager.Create<ResetRewardsCommand>(_typeInfo));

			return commands;
		}

		/// <summary>
		/// Launch sets up only music, enabled mechanics, the ad manager and backgrounds. Currency,
		/// chains, rewards, tutorial, reminder, carousel and HUD resources are added in the run
		/// list.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToLaunchState()
		{
			var commands = new List<ICommand>();

			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_halloween", 2));
			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, "Audio/ambience/m_gameplay_loop_halloween", 2));
			commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
			// The first tag selects the ad manager. The second selects the params that
			// ActivateEventAdManagerCommand reads and pushes into it before activating it.
			commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
			commands.Add(_poolManager.Create<ActivateBackgroundCommand>
				(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));

			return commands;
		}

		/// <summary>
		/// Repeats the launch setup, with background and ad manager in swapped order, and then adds
		/// the features players interact with during the event.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToRunState()
		{
			var commands = new List<ICommand>();

			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_halloween", 2));
			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, "Audio/ambience/m_gameplay_loop_halloween", 2));
			commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, true));
			commands.Add(_poolManager.Create<ActivateBackgroundCommand>
				(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
			commands.Add(_poolManager.Create<ActivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager), _celebrationTagManager.GetTag(_typeInfo, TagNames.Params)));
			// The binding uses the celebration group, bats and priority 0, keyed by the
			// CurrencyBinding tag that DeactivateCurrencyBindingCommand removes at ending.
			commands.Add(
				_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(
					CurrencyGroups.Celebration, CurrencyItemType.Bats, 0,
					_celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
			commands.Add(
				_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.HalloweenEvent));
			commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
			commands.Add(_poolManager.Create<ActivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
			// Both the Timer tag lookup and the timer read happen each time the delegate is
			// invoked. The reminder therefore gets the time left at that moment, not a value fixed
			// when this list is built.
			commands.Add(
				_poolManager.Create<ActivateEventReminderCommand>(new CelebrationReminderInfo(
					_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder), _typeInfo.CelebrationType,
					"halloween_event_popup_header", "time-event-image-halloween",
					() => _complexTimersStorage
						.GetTimer(_celebrationTagManager.GetTag(_typeInfo, TagNames.Timer)).TimeLeft)));
			commands.Add(_poolManager.Create<ActivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
			commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_BATS));
			commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_HALLOWEEN));

			return commands;
		}

		/// <summary>
		/// Keeps music, currency binding, rewards, chains and HUD resources active. It disables the
		/// mechanics and removes the background, ad manager, tutorial, reminder and carousel.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToLastCallState()
		{
			var commands = new List<ICommand>();

			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_halloween", 2));
			commands.Add(_poolManager.Create<ActivateMusicCommand>(BackgroundMusicTypes.Game, "Audio/ambience/m_gameplay_loop_halloween", 2));
			commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
			commands.Add(_poolManager.Create<DeactivateBackgroundCommand>
				(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
			commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
			commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
			commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
			commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
			commands.Add(_poolManager.Create<ActivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_BATS));
			commands.Add(_poolManager.Create<ActivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_HALLOWEEN));
			commands.Add(_poolManager.Create<ActivateCurrencyBindingCommand>(new CurrencyBindingWithPriority(
				CurrencyGroups.Celebration, CurrencyItemType.Bats, 0, _celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding))));
			commands.Add(_poolManager.Create<ActivateCelebrationRewardsCommand>(_typeInfo));
			commands.Add(_poolManager.Create<ActivateChainsHolderCommand>(StoryChainType.HalloweenEvent));

			return commands;
		}

		/// <summary>
		/// Tears down what the run state set up, then executes the end-window scenario. After that
		/// it soft-stops the chain, demonstrates a customization and finally removes the music
		/// overrides.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToEndingState()
		{
			var commands = new List<ICommand>();
			// Evaluated only when the window invokes it, so the flowchart flag is read at that
			// moment rather than when this list is built.
			Func<bool> needToRedeempAction = () =>
				_flowchart.GetBooleanVariable("halloween_2018_success_final");

			commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
			commands.Add(_poolManager.Create<DeactivateBackgroundCommand>
				(_celebrationTagManager.GetTag(_typeInfo, TagNames.Background)));
			commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));
			commands.Add(_poolManager.Create<DeactivateChainsHolderCommand>
				(StoryChainType.HalloweenEvent));
			commands.Add(_poolManager.Create<DeactivateCurrencyBindingCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.CurrencyBinding)));
			commands.Add(_poolManager.Create<DeactivateTutorialCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Tutorial)));
			commands.Add(_poolManager.Create<DeactivateEventReminderCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.EventReminder)));
			commands.Add(_poolManager.Create<DeactivateCarouselCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.Carousel)));
			commands.Add(_poolManager.Create<DeactivateCelebrationCurrencyResourceCommand>(EventSources.HUD_ADD_BATS));
			commands.Add(_poolManager.Create<DeactivateCelebrationButtonResourceCommand>(EventSources.HUD_OPEN_HALLOWEEN));
			// Cancels actions under the same check name the reset state clears.
			commands.Add(_poolManager.Create<CancelActionsWithCheck>("is_halloween_event_active"));
			commands.Add(_poolManager.Create<DeactivateCelebrationRewardsCommand>(_typeInfo));
			// A fresh builder from New produces the scenario that ExecuteScenarioCommand receives.
			// The scenario shows the Halloween end window with the action delegate as a parameter.
			// It requires the HUD to be the top window and no level to be loading, and is set on
			// HUD, out of level, on story, at priority Level5.
			commands.Add(_poolManager.Create<ExecuteScenarioCommand>(
				_scenariosBuilder
					.New()
					.SetScenario(_poolManager.Create<ShowWindowScenario>(
						LogicAtomWindow.HALLOWEEN_EVENT_END_WINDOW, new Dictionary<TypeOfParam, object> {{TypeOfParam.Action, needToRedeempAction}}, true))
					.AddConditions(_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
						_poolManager.Create<NoLoadingLevelCondition>()).OnHud().OutOfLevel()
					.OnStory().SetPriority(UIQueuePriority.Level5)
					.Build()));
			commands.Add(_poolManager.Create<SoftStopStoryChainCommand>
				(StoryChainType.HalloweenEvent, "Halloween_End"));
			commands.Add(_poolManager.Create<DemonstrateCustomizationCommand>(
				"GraceHalloween"));
			// Music overrides are removed last, after the scenario, chain stop and customization
			// commands.
			commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_halloween"));
			commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, "Audio/ambience/m_gameplay_loop_halloween"));

			return commands;
		}

		/// <summary>
		/// Limited teardown covering only music, mechanics and the ad manager. It does not touch
		/// backgrounds, chains, currency or the other features.
		/// </summary>
		protected override IEnumerable<ICommand> AddCommandsToDisposeState()
		{
			var commands = new List<ICommand>();

			commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Main, "Audio/ambience/m_main_loop_halloween"));
			commands.Add(_poolManager.Create<DeactivateMusicCommand>(BackgroundMusicTypes.Game, "Audio/ambience/m_gameplay_loop_halloween"));
			commands.Add(_poolManager.Create<SetEventMechanicsState>(_eventMechanics, false));
			commands.Add(_poolManager.Create<DeactivateEventAdManagerCommand>(_celebrationTagManager.GetTag(_typeInfo, TagNames.AdManager)));

			return commands;
		}
	}
}
