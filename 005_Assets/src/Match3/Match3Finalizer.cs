/*
 * Ends a match-3 level. A result other than a win finishes the level manager, closes the board and
 * raises End at once. A win instead fills a queue with five pooled commands and runs them one
 * after another, each starting only when the one before raises Done. Only when that queue is empty
 * is the win passed to the level manager and End raised. The public methods open the win window,
 * play its reward animations and pay coins, and the window's continue button closes the board.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;

namespace Match3
{
    public class Match3Finalizer : IMatch3Finalizer
    {
        /// <summary>
        /// Tag given to wallet additions paid for a win, including the coins doubled by a watched
        /// video.
        /// </summary>
        private const string WinMetaData = "m3_win";

        private readonly IMatch3LevelManager _levelManager;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly ILevelConfig _levelConfig;
        private readonly IPoolManager _poolManager;
        private readonly IPlayerWallet _playerWallet;
        private readonly IInputManager _inputManager;
        private readonly IFieldManager _fieldManager;
        private readonly IUIManager _uiManager;
        private readonly IGUILayerHolder _layerHolder;
        private readonly IAnimationMoveHolderManager _animationMoveHolderManager;
        private readonly IWinWindowConfig _winWindowConfig;
        private readonly ILevelInfoHolder _levelInfoHolder;
        private readonly ICoroutine _coroutine;
        private readonly IAdManager _adManager;
        /// <summary>
        /// Win steps still to run. RunNext takes them from the front.
        /// </summary>
        private readonly Queue<Command> _commands = new Queue<Command>();
        /// <summary>
        /// Lives from ShowWinWindow until the continue button destroys the window.
        /// </summary>
        private WinWindow _winWindow;
        /// <summary>
        /// Kept so the continue button can drive the coins list before closing.
        /// </summary>
        private AdditionalRewardListWinWindowAnimationController _rewardList;
        /// <summary>
        /// Blocks a second finish until the level manager starts a new level.
        /// </summary>
        private bool _finishing;

        public event EventHandler End;

        public Match3Finalizer(IMatch3LevelManager levelManager, IMatch3ObjectivesManager objectivesManager, ILevelConfig levelConfig, IPoolManager poolManager,
            IPlayerWallet playerWallet, IInputManager inputManager, IFieldManager fieldManager, IUIManager uiManager, IGUILayerHolder layerHolder,
            IAnimationMoveHolderManager animationMoveHolderManager, IWinWindowConfig winWindowConfig, ILevelInfoHolder levelInfoHolder,
            ICoroutine coroutine, IAdManager adManager)
        {
            _coroutine = coroutine;
            _adManager = adManager;
            _levelManager = levelManager;
            _objectivesManager = objectivesManager;
            _levelConfig = levelConfig;
            _poolManager = poolManager;
            _playerWallet = playerWallet;
            _inputManager = inputManager;
            _fieldManager = fieldManager;
            _uiManager = uiManager;
            _layerHolder = layerHolder;
            _animationMoveHolderManager = animationMoveHolderManager;
            _winWindowConfig = winWindowConfig;
            _levelInfoHolder = levelInfoHolder;
            // Each new level start allows the next finish.
            _levelManager.MetaGameStarted += (sender, e) => _finishing = false;
        }

        /// <summary>
        /// Only ShowAllObjectivesDone sets this, and nothing here sets it back to false.
        /// </summary>
        public bool AllObjectivesDoneShown { get; private set; }

        public void FinishLevel(GameResultType result)
        {
            // A level ends once: a second finish (a win found twice) waits for the first one's End.
            if (_finishing)
            {
                return;
            }
            _finishing = true;
            _inputManager.LockInput();
            // A non-win skips the command queue and the win window, and End follows at once.
            if (result != GameResultType.Win)
            {
                _levelManager.Finish(result);
                CloseMatch3();
                End?.Invoke(this, EventArgs.Empty);
                return;
            }
            // Clears any leftovers before queueing, so only the five win steps run, in this order.
            _commands.Clear();
            _commands.Enqueue(_poolManager.Create<WaitAllItemsDropCommand>());
            _commands.Enqueue(_poolManager.Create<ShowAllObjectivesDone>());
            _commands.Enqueue(_poolManager.Create<ShowWinWindowCommand>(_fieldManager.FieldVisual));
            _commands.Enqueue(_poolManager.Create<WinCoinsForLevelCommand>(_levelConfig.Coins));
            _commands.Enqueue(_poolManager.Create<PlayerAddRewardCommand>());
            RunNext();
        }

        private void RunNext()
        {
            // An empty queue means every win step is done: Finish(Win) raises the level manager's
            // win event, then End is raised.
            if (_commands.Count == 0)
            {
                _levelManager.Finish(GameResultType.Win);
                End?.Invoke(this, EventArgs.Empty);
                return;
            }
            var command = _commands.Dequeue();
            // The handler is declared before it is assigned so it can remove itself, and a second
            // Done from the same command does not start another step.
            EventHandler done = null;
            done = (sender, e) =>
            {
                command.Done -= done;
                RunNext();
            };
            command.Done += done;
            // Do is called only after subscribing, so a command that finishes at once inside Do
            // still moves the queue on.
            command.Do();
        }

        public void ShowAllObjectivesDone()
        {
            AllObjectivesDoneShown = true;
            Debug.Log("All objectives done");
        }

        /// <summary>
        /// The level's window stays the top window while the win window shows; CloseMatch3 closes it.
        /// </summary>
        public void HidePanel()
        {
        }

        /// <summary>
        /// Stops every objective of the level before the win window covers the board.
        /// </summary>
        public void BeforeShowWinWindow()
        {
            foreach (var objective in _objectivesManager.GetObjectives())
            {
                objective.Stop();
            }
        }

        public void ShowWinWindow()
        {
            // The prefab is loaded from Resources into the windows layer. Passing false keeps its
            // local layout instead of its world position.
            _winWindow = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WinWindow"), _layerHolder.GetLayer(GUILayer.Windows), false).GetComponent<WinWindow>();
            _winWindow.Continue += HandleWinWindowContinue;
        }

        /// <summary>
        /// The chain's narrative reward plays as the main reward, then the level's coins fly into
        /// their total in the additional reward list, each as the win window config sorts them.
        /// </summary>
        public void ShowWinCoinsForLevelCommand()
        {
            var animations = new Queue<IWinWindowAnimationController>();
            var chain = _levelInfoHolder.GetCurrentChain();
            // The main reward plays only when there is a current chain, its narrative reward is
            // above zero, and the config counts that currency as a main reward.
            if (chain != null && chain.NarrativeReward.Amount > 0 && _winWindowConfig.IsMainReward(chain.NarrativeReward.CurrencyType))
            {
                var type = chain.NarrativeReward.CurrencyType;
                // The animation starts from the wallet's current amount of that currency and adds
                // the narrative amount to it.
                animations.Enqueue(new MainRewardWinWindowAnimationWithCurrencyController(_winWindow, _coroutine, _animationMoveHolderManager, _winWindowConfig,
                    type, _playerWallet.GetAmountByCurrency(type), chain.NarrativeReward.Amount, null, true));
            }
            // The coins line appears only when the config counts coins as an additional reward.
            if (_winWindowConfig.IsAdditionalReward(CurrencyItemType.Coins))
            {
                var coins = new AdditionalRewardWinWindowAnimationWithCurrencyController(_winWindow, _coroutine, _animationMoveHolderManager, _winWindowConfig,
                    CurrencyItemType.Coins, _playerWallet.GetCoinsAmount(), _levelConfig.Coins);
                // The list is kept in _rewardList so HandleWinWindowContinue can tell whether its
                // main animations have started.
                var list = _rewardList = new AdditionalRewardListWinWindowAnimationController(_winWindow, new List<AdditionalRewardWinWindowAnimationWithCurrencyController> { coins }, _adManager, _coroutine, true);
                // When a doubled reward can be offered, a one-shot handler passes the player's
                // choice to the list and then removes itself.
                if (_adManager.IsDoubleRewardAvailable())
                {
                    EventHandler<EventArgsGeneric<bool>> chosen = null;
                    chosen = (sender, e) =>
                    {
                        _winWindow.DoubleRewardChosen -= chosen;
                        list.SetResultOfAd(e.SomeObject);
                    };
                    _winWindow.DoubleRewardChosen += chosen;
                }
                animations.Enqueue(list);
            }
            // Every animation is initialised before the first one plays.
            foreach (var animation in animations)
            {
                animation.Init();
            }
            // Removed again in HandleWinWindowContinue when the window closes.
            _adManager.ProcessRVComplete += HandleProcessRVComplete;
            PlayNext(animations);
        }

        private void PlayNext(Queue<IWinWindowAnimationController> animations)
        {
            // With every animation played the skip control appears. The null check covers a window
            // already destroyed.
            if (animations.Count == 0)
            {
                _winWindow?.ShowSkip();
                return;
            }
            var animation = animations.Dequeue();
            // Each animation starts the next when it finishes. With a main reward and a coins
            // list, the main reward plays, then the list, then ShowSkip.
            animation.AnimationFinished += (sender, e) => PlayNext(animations);
            animation.Play();
        }

        /// <summary>
        /// The video watched after a win doubles the level's coins.
        /// </summary>
        private void HandleProcessRVComplete(object sender, EventArgsGeneric<AdVideoSource> e)
        {
            // Only a video from the AfterWin source pays. It adds the level's coins once more, so
            // a 50-coin level pays another 50.
            if (e.SomeObject == AdVideoSource.AfterWin)
            {
                _playerWallet.Add(CurrencyItemsHelper.FromCoins(_levelConfig.Coins), new CurrencyDiffMetaData(WinMetaData), true);
            }
        }

        /// <summary>
        /// The level's coins and the narrative reward of the chain it belongs to (a star on the main
        /// chain) reach the wallet together.
        /// </summary>
        public void AddCoinsReward(int additionalCoins)
        {
            // For example, Coins 50 and additionalCoins 10 with a narrative reward of 1 gives one
            // wallet addition of 60 coins plus that 1.
            var reward = CurrencyItemsHelper.FromCoins(_levelConfig.Coins + additionalCoins);
            var chain = _levelInfoHolder.GetCurrentChain();
            if (chain != null && chain.NarrativeReward.Amount > 0)
            {
                reward.AddItem(chain.NarrativeReward);
            }
            _playerWallet.Add(reward, new CurrencyDiffMetaData(WinMetaData), true);
        }

        /// <summary>
        /// After a doubled reward the button first plays the list's flight into its total.
        /// </summary>
        private void HandleWinWindowContinue(object sender, EventArgs e)
        {
            // While the list's main animations have not started, the button only moves the list on
            // and the window stays open.
            if (_rewardList != null && !_rewardList.MainAnimationsStarted)
            {
                _rewardList.ContinueAnimation();
                return;
            }
            // From here on the window is closing: both handlers are removed before it is
            // destroyed, so neither runs against a null window.
            _winWindow.Continue -= HandleWinWindowContinue;
            _adManager.ProcessRVComplete -= HandleProcessRVComplete;
            UnityEngine.Object.Destroy(_winWindow.gameObject);
            _winWindow = null;
            CloseMatch3();
        }

        private void CloseMatch3()
        {
            // FieldVisual can be null, so the hide is skipped then. The board is hidden before the
            // window closes and the exit is raised.
            _fieldManager.FieldVisual?.Hide();
            _uiManager.CloseWindow(LogicAtomWindow.MATCH3_WINDOW);
            _levelManager.Exit();
        }
    }
}
