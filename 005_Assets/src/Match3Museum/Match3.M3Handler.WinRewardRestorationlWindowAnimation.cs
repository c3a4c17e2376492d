/*
 * Win window animation step for a restoration celebration, with extra sounds and a flag for the
 * museum_lobby_thinker (Poseidon) object. The constructor finds the celebration timer by a tag
 * built from the restoration's interactive type. Play sets up the restoration view with the reward
 * list and counter progress, subscribes to its events, and plays it from one step below the
 * current progress. It also hooks the game loop tick to refresh the remaining-time label.
 * Completion is reported when the view's event part ends or, if the player opened rewards, when
 * the reward window closes.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Assets.scripts.Common.RestorableInteractives;
using Assets.scripts.Common.States;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public class PoseidonRewardWinWindowAnimationWithCurrencyController : WinWindowAnimationBaseController
    {
        private readonly InteractiveRestoration _interactiveRestoration;

        private IComplexTimer _complexTimer;
        private IGameLoop _gameLoop;

        public PoseidonRewardWinWindowAnimationWithCurrencyController(WinWindow winWindow,
            Sprite progressFillSprite,
            Sprite progressBgSprite,
            GameObject restorationPrototype,
            IAudioManager audioManager,
            IGameLoop gameLoop, 
            ICelebrationRewardsManager celebrationRewardsManager,
            IRestorationCelebrationConfig restorationCelebrationConfig,
            IUIManager uiManager,
            InteractiveRestoration interactiveRestoration,
            IComplexTimersStorage complexTimersStorage,
            ICelebrationTagManager celebrationTagManager)
            : base(winWindow)
        {
            _interactiveRestoration = interactiveRestoration;
            ProgressFillSprite = progressFillSprite;
            ProgressBgSprite = progressBgSprite;
            RestorationPrototype = restorationPrototype;
            AudioManager = audioManager;
            _gameLoop = gameLoop;
            CelebrationRewardsManager = celebrationRewardsManager;
            RestorationCelebrationConfig = restorationCelebrationConfig;
            UiManager = uiManager;

            // The timer is looked up once, by the Timer tag of this Restoration celebration keyed
            // by the interactive type's name; UpdateRemainingTime reads it on every tick.
            var celebrationInfo = new CelebrationTypeInfo(CelebrationType.Restoration, _interactiveRestoration.InteractiveType.ToString());
            _complexTimer = complexTimersStorage.GetTimer(celebrationTagManager.GetTag(celebrationInfo, Match3.TagNames.Timer));
        }

        public Sprite ProgressFillSprite { get; private set; }
        public Sprite ProgressBgSprite { get; private set; }
        public GameObject RestorationPrototype { get; set; }
        public IAudioManager AudioManager { get; private set; }
        public IGameLoop GameLoop { get; private set; }
        public ICelebrationRewardsManager CelebrationRewardsManager { get; private set; }

        public IRestorationCelebrationConfig RestorationCelebrationConfig { get; private set; }

        public IUIManager UiManager { get; private set; }

        private RestorationWinWindowAnimationView _view;

        public override void Init()
        {
            WinWindow.CreateRestorationView(RestorationPrototype);
            _view = WinWindow.RestorationWinWindowAnimationView;
        }

        public override void Play()
        {
            var interactiveType = _interactiveRestoration.InteractiveType;
            var currentProgress = _interactiveRestoration.Counter.CurrentProgress;
            var target = _interactiveRestoration.Counter.Target;
            // Only museum_lobby_thinker counts as the Poseidon restoration, and the flag is passed
            // on to the view.
            var isPoseidonRestoration = (interactiveType == InteractiveObjectsNames.museum_lobby_thinker);

            var info = new CelebrationTypeInfo(CelebrationType.Restoration, _interactiveRestoration.InteractiveType.ToString());

            _view.Init(CelebrationRewardsManager.GetRewardFullInfoList(info),
                _interactiveRestoration.Counter.CurrentProgress,
                _interactiveRestoration.Counter.Target, interactiveType.ToString(),
                ProgressFillSprite,
                ProgressBgSprite,
                RestorationCelebrationConfig.GetFillAmountAngelByID(_interactiveRestoration.StringId),
                isPoseidonRestoration
            );

            _view.EventPartAnimationFinished += OnEventPartFinished;
            _view.OpenRewardButtonClicked += OnOpenRewardButtonClicked;

            _view.PoseidonEventHammerAnimationStarted += OnHammerAnimationStarted;
            // Playing from currentProgress - 1 to currentProgress animates the latest step: with
            // progress 5 of target 10, the view goes from 4 to 5.
            _view.Play(currentProgress - 1, currentProgress, target);

            AudioManager.PlayFx("Audio/ui/poseidonrestoration/sfx_hummers_posseidon");
            // The tick handler stays attached until Unsubscribe runs, not just until the animation
            // finishes.
            _gameLoop.Tick += DoWhenTick;
        }

        private void OnHammerAnimationStarted(object sender, EventArgs e)
        {
            AudioManager.PlayFx("Audio/ui/poseidonrestoration/sfx_hummers_hummers");
        }


        private void OnOpenRewardButtonClicked(object sender, EventArgsGeneric<CelebrationRewardSearchInfo> e)
        {
            // The close listener is added before the rewards are shown, so a reward window that
            // closes afterwards is caught.
            UiManager.BeforeCloseWindow += UiManagerOnBeforeCloseWindow;
            // Once this is set, the end of the event part no longer finishes the step; completion
            // waits for the reward window to close.
            _needToCheckRewards = true;
            CelebrationRewardsManager.ShowRewards(e.SomeObject);
        }

        private void UiManagerOnBeforeCloseWindow(object sender, EventArgsGeneric<IWindow> e)
        {
            // Other windows closing are ignored, and the listener is removed only for the reward
            // window, so completion is reported once.
            if (e.SomeObject.TypeWindow == LogicAtomWindow.REWARD_WINDOW)
            {
                UiManager.BeforeCloseWindow -= UiManagerOnBeforeCloseWindow;
                OnAnimationFinished();
            }
        }

        private void OnEventPartFinished(object sender, EventArgs e)
        {
            // All three view handlers are detached here, so a later click on the open-reward
            // button no longer reaches this controller.
            _view.EventPartAnimationFinished -= OnEventPartFinished;
            _view.OpenRewardButtonClicked -= OnOpenRewardButtonClicked;
            _view.PoseidonEventHammerAnimationStarted -= OnHammerAnimationStarted;

            if(!_needToCheckRewards)
            {
                OnAnimationFinished();
            }
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            _gameLoop.Tick -= DoWhenTick;
        }

        private void DoWhenTick(object sender, EventArgs e)
        {
            UpdateRemainingTime();
        }

        private bool _needToCheckRewards;


        /// <summary>
        /// Starts at -1, so the first tick writes the label unless the truncated time is also -1.
        /// </summary>
        private int _lastUpdateTime = -1;

        private void UpdateRemainingTime()
        {
            // Truncating to whole seconds means the label changes at most once per second: 59.9
            // and 59.2 both give 59, so only the first tick at 59 updates the view.
            int roundedTimeLeft = (int)_complexTimer.TimeLeft;
            if (_lastUpdateTime != roundedTimeLeft)
            {
                _lastUpdateTime = roundedTimeLeft;
                _view.SetPoseidonCelebrationTime(Utils.GetSpanString(TimeSpan.FromSeconds(roundedTimeLeft)));
            }
        }
    }
}
