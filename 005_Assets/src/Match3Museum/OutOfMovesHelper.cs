/*
 * Watches the field's move-finished event. When a turn-limited level has started, has no turns
 * left and has not met all its objectives, it locks input and opens one don't-give-up window,
 * chosen by the registered external items. Continue spends coins for extra turns and unlocks
 * input. Close, by click or Escape, ends the level through a finish worker carrying the
 * out-of-moves result. _window is the shared state: while it is set no second window opens, and
 * CloseWindow must run before it is cleared so that the tick handler and the Escape blocker are
 * both removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using Match3;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// When the board is still with no turn left and the objectives unmet, opens the don't-give-up
    /// window: continue buys more turns for coins, close loses the level.
    /// </summary>
    public class OutOfMovesHelper : IOutOfMovesHelper
    {
        /// <summary>
        /// Turns granted per paid continue; HandleContinueClick passes this number to the level
        /// manager.
        /// </summary>
        public const int ExtraTurns = 5;
        /// <summary>
        /// Coin price that the window shows and that continue charges; both read this one constant,
        /// so they stay equal.
        /// </summary>
        public const int ExtraTurnsPrice = 900;

        private readonly IMatch3LevelManager _levelManager;
        private readonly IMatch3ObjectivesManager _objectivesManager;
        private readonly ILevelConfig _levelConfig;
        private readonly IPlayerWallet _playerWallet;
        private readonly Match3.IInputManager _inputManager;
        private readonly IPoolManager _poolManager;
        private readonly IWorkersManager _workersManager;
        private readonly IGUILayerHolder _layerHolder;
        private readonly IM3Reward _m3Reward;
        private readonly IEscapeEventsManager _escapeEventsManager;
        private readonly IGameLoop _gameLoop;
        /// <summary>
        /// Flags set from outside, one per type. The window shows its don't-give-up state when any
        /// flag is true; a type never set counts as false.
        /// </summary>
        private readonly Dictionary<DontGiveUpType, bool> _states = new Dictionary<DontGiveUpType, bool>();
        /// <summary>
        /// Types registered from outside. Gallery wins over Valentine2019 when picking the window;
        /// any other mix gives the default window. Being a set, a type added twice is gone after
        /// one removal.
        /// </summary>
        private readonly HashSet<DontGiveUpType> _externalItems = new HashSet<DontGiveUpType>();
        private DontGiveUpWindow _window;

        public OutOfMovesHelper(IMatch3LevelManager levelManager, IMatch3ObjectivesManager objectivesManager, ILevelConfig levelConfig,
            IFieldManager fieldManager, IPlayerWallet playerWallet, Match3.IInputManager inputManager, IPoolManager poolManager,
            IWorkersManager workersManager, IGUILayerHolder layerHolder, IM3Reward m3Reward, IEscapeEventsManager escapeEventsManager, IGameLoop gameLoop)
        {
            _escapeEventsManager = escapeEventsManager;
            _gameLoop = gameLoop;
            _m3Reward = m3Reward;
            _levelManager = levelManager;
            _objectivesManager = objectivesManager;
            _levelConfig = levelConfig;
            _playerWallet = playerWallet;
            _inputManager = inputManager;
            _poolManager = poolManager;
            _workersManager = workersManager;
            _layerHolder = layerHolder;
            // The subscription is not undone in this class, so the check runs after every finished
            // move for as long as the field manager raises the event.
            fieldManager.ItemsMoveFinished += HandleItemsMoveFinished;
        }

        public void SetDontGiveUpState(DontGiveUpType type, bool state)
        {
            _states[type] = state;
        }

        public void AddExternalGiveUpItem(DontGiveUpType type)
        {
            _externalItems.Add(type);
        }

        public void RemoveExternalGiveUpItem(DontGiveUpType type)
        {
            _externalItems.Remove(type);
        }

        private void HandleItemsMoveFinished(object sender, EventArgs e)
        {
            // Any one of these leaves the board as it is: level not started, a window already open
            // (so none is stacked), a game type other than number of turns, turns still left, or
            // all objectives done.
            if (!_levelManager.LevelStarted || _window != null || !(_levelConfig.GameType is GameTypeNumberOfTurns)
                || _levelManager.CountTurns > 0 || _objectivesManager.IsAllObjectivesDone)
            {
                return;
            }
            // Input stays locked until a paid continue; the close path does not unlock it in this
            // class.
            _inputManager.LockInput();
            if (_externalItems.Contains(DontGiveUpType.Gallery))
            {
                var gallery = Create<DontGiveUpWindowGallery>("DontGiveUpWindowGallery");
                gallery.SetFramesState(false, true);
                _window = gallery;
            }
            else if (_externalItems.Contains(DontGiveUpType.Valentine2019))
            {
                var valentine = Create<DontGiveUpWindowValentine2019>("DontGiveUpWindowValentine2019");
                // The Valentine window shows, as text, how many Hearts2019 the level's additional
                // reward holds.
                valentine.SetCurrencyText(_m3Reward.AdditionalReward.GetCount(CurrencyItemType.Hearts2019).ToString());
                _window = valentine;
            }
            else
            {
                var window = Create<DontGiveUpWithMultiplierWindow>("DontGiveUpWithMultiplierWindow");
                window.Init(1);
                _window = window;
            }
            _window.SetPrice(ExtraTurnsPrice);
            _window.SetShowDontGiveUpState(_states.Values.Any(s => s));
            _window.ContinueClick += HandleContinueClick;
            _window.CloseClick += HandleCloseClick;
            // The window is not on the UI manager's stack: its Escape is held there and taken here.
            _escapeEventsManager.AddBlocker(EscapeEventsBlocker.DontGiveUp);
            // While the window is open, Escape is polled on every game-loop tick; CloseWindow
            // unsubscribes this handler.
            _gameLoop.Tick += HandleTick;
        }

        private void HandleTick(object sender, EventArgs e)
        {
            // Escape acts as the close button: the level is lost, not continued.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                HandleCloseClick(this, EventArgs.Empty);
            }
        }

        private T Create<T>(string prefabName) where T : DontGiveUpWindow
        {
            // Loads the named prefab from Resources and parents it to the popups layer without
            // keeping its world position; GetComponent gives null when the prefab has no T
            // component.
            return UnityEngine.Object.Instantiate(Resources.Load<GameObject>(prefabName), _layerHolder.GetLayer(GUILayer.Popups), false).GetComponent<T>();
        }

        private void HandleContinueClick(object sender, EventArgs e)
        {
            var price = CurrencyItemsHelper.FromCoins(ExtraTurnsPrice);
            // Example: with 500 coins against a price of 900, the click does nothing; the window
            // stays open and input stays locked, so the player can still close.
            if (!_playerWallet.CanSpend(price))
            {
                return;
            }
            // The true flag makes the wallet save right after the spend, without the consistency
            // read-back (see PlayerWallet.Change).
            _playerWallet.Spend(price, null, true);
            // Example: with 0 turns left, one continue adds 5 turns for 900 coins.
            _levelManager.AddTurns(ExtraTurns);
            CloseWindow();
            _inputManager.UnLockInput();
        }

        private void HandleCloseClick(object sender, EventArgs e)
        {
            CloseWindow();
            // The level end runs as a pooled worker, queued on the workers manager with the
            // out-of-moves result.
            var worker = _poolManager.Create<FinishLevelWorker>();
            worker.Initialize(GameResultType.OutOfMoves);
            _workersManager.AddWorker(worker);
        }

        private void CloseWindow()
        {
            // Unhooking the tick first stops a later Escape from reaching HandleCloseClick after
            // _window is null, where _window.gameObject would throw.
            _gameLoop.Tick -= HandleTick;
            _escapeEventsManager.RemoveBlocker(EscapeEventsBlocker.DontGiveUp);
            UnityEngine.Object.Destroy(_window.gameObject);
            // Clearing _window lets the next out-of-moves check open a window again.
            _window = null;
        }
    }
}
