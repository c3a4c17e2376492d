using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using Match3Museum;
using UnityEngine;

namespace Match3
{
    public class Match3Finalizer : IMatch3Finalizer
    {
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
        private readonly Queue<Command> _commands = new Queue<Command>();
        private WinWindow _winWindow;
        private AnimationMoveHolderSource _coinsSource;
        private int _reward;
        private int _total;
        private bool _finishing;

        public event EventHandler End;

        public Match3Finalizer(IMatch3LevelManager levelManager, IMatch3ObjectivesManager objectivesManager, ILevelConfig levelConfig, IPoolManager poolManager,
            IPlayerWallet playerWallet, IInputManager inputManager, IFieldManager fieldManager, IUIManager uiManager, IGUILayerHolder layerHolder,
            IAnimationMoveHolderManager animationMoveHolderManager, IWinWindowConfig winWindowConfig)
        {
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
            _levelManager.MetaGameStarted += (sender, e) => _finishing = false;
        }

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
            if (result != GameResultType.Win)
            {
                _levelManager.Finish(result);
                CloseMatch3();
                End?.Invoke(this, EventArgs.Empty);
                return;
            }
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
            if (_commands.Count == 0)
            {
                _levelManager.Finish(GameResultType.Win);
                End?.Invoke(this, EventArgs.Empty);
                return;
            }
            var command = _commands.Dequeue();
            EventHandler done = null;
            done = (sender, e) =>
            {
                command.Done -= done;
                RunNext();
            };
            command.Done += done;
            command.Do();
        }

        public void ShowAllObjectivesDone()
        {
            AllObjectivesDoneShown = true;
            Debug.Log("All objectives done");
        }

        public void HidePanel()
        {
            _uiManager.HideWindow(LogicAtomWindow.MATCH3_WINDOW);
        }

        public void BeforeShowWinWindow()
        {
            foreach (var objective in _objectivesManager.GetObjectives())
            {
                objective.Stop();
            }
        }

        public void ShowWinWindow()
        {
            _winWindow = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("WinWindow"), _layerHolder.GetLayer(GUILayer.Windows), false).GetComponent<WinWindow>();
            _reward = _levelConfig.Coins;
            _total = _playerWallet.GetCoinsAmount();
            _winWindow.SetReward(_reward);
            _winWindow.SetTotal(_total);
            _winWindow.Continue += HandleWinWindowContinue;
        }

        public void ShowWinCoinsForLevelCommand()
        {
            _animationMoveHolderManager.AddedValueIncreased += HandleAddedValueIncreased;
            _animationMoveHolderManager.RemovedValueDecreased += HandleRemovedValueDecreased;
            _animationMoveHolderManager.AllMovesDone += HandleAllMovesDone;
            _coinsSource = _winWindowConfig.GetAnimationMoveHolderSource(CurrencyItemType.Coins, CelebrationType.None);
            _animationMoveHolderManager.StartAnimation(_coinsSource, CurrencyItemType.Coins, _reward,
                _winWindow.RewardParent.position, _winWindow.transform, _winWindow.TotalParent);
        }

        public void AddCoinsReward(int additionalCoins)
        {
            _playerWallet.Add(CurrencyItemsHelper.FromCoins(_levelConfig.Coins + additionalCoins), new CurrencyDiffMetaData(WinMetaData), true);
        }

        private void HandleAddedValueIncreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == _coinsSource && _winWindow != null)
            {
                _total += e.SomeSecondObject;
                _winWindow.SetTotal(_total);
            }
        }

        private void HandleRemovedValueDecreased(object sender, EventArgsGeneric<AnimationMoveHolderSource, int> e)
        {
            if (e.SomeFirstObject == _coinsSource && _winWindow != null)
            {
                _reward -= e.SomeSecondObject;
                _winWindow.SetReward(_reward);
            }
        }

        private void HandleAllMovesDone(object sender, EventArgsGeneric<AnimationMoveHolderSource> e)
        {
            if (e.SomeObject == _coinsSource)
            {
                _animationMoveHolderManager.AddedValueIncreased -= HandleAddedValueIncreased;
                _animationMoveHolderManager.RemovedValueDecreased -= HandleRemovedValueDecreased;
                _animationMoveHolderManager.AllMovesDone -= HandleAllMovesDone;
            }
        }

        private void HandleWinWindowContinue(object sender, EventArgs e)
        {
            _winWindow.Continue -= HandleWinWindowContinue;
            UnityEngine.Object.Destroy(_winWindow.gameObject);
            _winWindow = null;
            CloseMatch3();
        }

        private void CloseMatch3()
        {
            _fieldManager.FieldVisual?.Hide();
            _uiManager.CloseWindow(LogicAtomWindow.MATCH3_WINDOW);
        }
    }
}
