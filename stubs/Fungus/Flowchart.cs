// Stand-in for the Fungus flowchart (the game's fork of Fungus, an outside library no registry serves): loads its blocks by name through the game's RuntimeBlocksLoader, runs them, keeps its variables, resolves services from the scene's container and saves the executing blocks and variables as FlowchartStateData under "flow_blocks" when a command starts and when a block ends; the saved blocks are the initialization blocks the story stands at on load, which a chapter restart moves.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.scripts._ipml.Flowchart.Loader;
using Common;
using Match3Museum;
using UnityEngine;
using Zenject;

namespace Fungus
{
    public interface IFlowchart
    {
        event System.EventHandler FlowLaunched;
        event EventHandler<EventArgsGeneric<bool>> BeforeRestingStateChanged;
        event EventHandler<EventArgsGeneric<bool>> RestingStateChanged;

        T GetInterface<T>();
        void Launch();
        void Pause();
        void Continue();
        bool IsInRestingState();
        List<Block> GetExecutingBlocks();
        void ForceExecuteBlock(string blockName, int commandIndex, Action onComplete);
        void SoftStopStoryChain(StoryChainType storyChainType, string endingBlockName);
        string GetDefaultInitializationBlockName(StoryChainType storyChainType);
        VariableBase GetVariable(string key);
        void SetIntVariable(string key, int value);
        bool GetBooleanVariable(string key);
        IEnumerable<InitializationBlockInfo> GetInitializationBlocksInfo(StoryChainType chainType);
        void ResetInitializationBlock(string blockName);
        void SetInitializationBlock(string blockName);
    }

    public class InitializationBlockInfo
    {
        public InitializationBlockInfo(string blockName, int index)
        {
            BlockName = blockName;
            Index = index;
        }

        public string BlockName { get; private set; }

        public int Index { get; private set; }
    }

    public class Flowchart : MonoBehaviour, IFlowchart
    {
        public static readonly List<Flowchart> CachedFlowcharts = new List<Flowchart>();

        [SerializeField] private List<string> _blockNames = new List<string>();
        [SerializeField] private string _launchBlockName = string.Empty;

        private readonly List<Block> _executingBlocks = new List<Block>();
        private readonly List<Block> _pausedBlocks = new List<Block>();
        private readonly List<Action> _pausedSteps = new List<Action>();
        private List<InitializationBlockInfo> _initializationBlocks = new List<InitializationBlockInfo>();
        private IBlocksLoader _loader;
        private DiContainer _container;
        private ISaveManager _saveManager;
        private bool _isResting = true;

        public event System.EventHandler FlowLaunched;
        public event EventHandler<EventArgsGeneric<bool>> BeforeRestingStateChanged;
        public event EventHandler<EventArgsGeneric<bool>> RestingStateChanged;

        private void Awake()
        {
            CachedFlowcharts.RemoveAll(f => !f);
            CachedFlowcharts.Add(this);
            _loader = new RuntimeBlocksLoader(this, _blockNames);
        }

        private void OnDestroy()
        {
            CachedFlowcharts.Remove(this);
            _loader.Dispose();
        }

        [Inject]
        private void Construct(DiContainer container, ISaveManager saveManager, IGameInitializator gameInitializator)
        {
            _container = container;
            _saveManager = saveManager;
            saveManager.BeforeSavingToRepository += (sender, e) => e.SomeObject.Put("flow_blocks", GetState());
            gameInitializator.UpdateGameStateFromRepository += (sender, e) => SetState(e.SomeObject.Get<FlowchartStateData>("flow_blocks"));
        }

        public T GetInterface<T>()
        {
            return _container.Resolve<T>();
        }

        public void Launch()
        {
            FlowLaunched?.Invoke(this, EventArgs.Empty);
            ExecuteBlock(FindBlock(_launchBlockName), 0, null);
        }

        public List<Block> GetAllBlocks()
        {
            return _blockNames.Select(FindBlock).Where(b => b != null).ToList();
        }

        /// <summary>The first block of the chain, where the chain starts.</summary>
        public string GetDefaultInitializationBlockName(StoryChainType storyChainType)
        {
            return GetAllBlocks().Where(b => b.ChainType == storyChainType).Select(b => b.BlockName).FirstOrDefault() ?? string.Empty;
        }

        public Block FindBlock(string blockName)
        {
            return _loader.LoadBlock(blockName);
        }

        public void ExecuteBlock(Block block)
        {
            ExecuteBlock(block, 0, null);
        }

        public void ForceExecuteBlock(string blockName, int commandIndex, Action onComplete)
        {
            var block = FindBlock(blockName);
            if (block != null)
            {
                block.Stop();
                _executingBlocks.Remove(block);
            }
            ExecuteBlock(block, commandIndex, onComplete);
        }

        private void ExecuteBlock(Block block, int commandIndex, Action onComplete)
        {
            if (block == null || block.IsExecuting)
            {
                return;
            }
            _executingBlocks.Add(block);
            block.Execute(commandIndex, () =>
            {
                _executingBlocks.Remove(block);
                CheckRestingState();
                _saveManager?.Save(false, false);
                onComplete?.Invoke();
            });
        }

        public List<Block> GetExecutingBlocks()
        {
            return _executingBlocks.ToList();
        }

        public bool IsInRestingState()
        {
            return _executingBlocks.All(b => b.ActiveCommand is NeverEndsCommand);
        }

        public void SoftStopStoryChain(StoryChainType storyChainType, string endingBlockName)
        {
            foreach (var block in _executingBlocks.Where(b => b.ChainType == storyChainType).ToList())
            {
                block.Stop();
                _executingBlocks.Remove(block);
            }
            ExecuteBlock(FindBlock(endingBlockName), 0, null);
        }

        /// <summary>
        /// Holds the blocks running now before their next command; a block started later runs on.
        /// </summary>
        public void Pause()
        {
            _pausedBlocks.AddRange(_executingBlocks.Except(_pausedBlocks).ToList());
        }

        public void Continue()
        {
            _pausedBlocks.Clear();
            var steps = _pausedSteps.ToList();
            _pausedSteps.Clear();
            steps.ForEach(step => step());
        }

        internal void RunStep(Block block, Action step)
        {
            if (_pausedBlocks.Contains(block))
            {
                _pausedSteps.Add(step);
                return;
            }
            step();
        }

        internal void OnCommandStarted()
        {
            CheckRestingState();
            _saveManager?.Save(false, false);
        }

        private void CheckRestingState()
        {
            var isResting = IsInRestingState();
            if (isResting != _isResting)
            {
                _isResting = isResting;
                BeforeRestingStateChanged?.Invoke(this, new EventArgsGeneric<bool>(isResting));
                RestingStateChanged?.Invoke(this, new EventArgsGeneric<bool>(isResting));
            }
        }

        public VariableBase GetVariable(string key)
        {
            return GetComponents<VariableBase>().FirstOrDefault(v => v.Key == key);
        }

        public void SetIntVariable(string key, int value)
        {
            var variable = GetVariable(key) as IntegerVariable;
            if (variable == null)
            {
                variable = gameObject.AddComponent<IntegerVariable>();
                variable.Key = key;
            }
            variable.Value = value;
        }

        public bool GetBooleanVariable(string key)
        {
            return GetVariable(key) is BooleanVariable variable && variable.Value;
        }

        public IEnumerable<InitializationBlockInfo> GetInitializationBlocksInfo(StoryChainType chainType)
        {
            return _initializationBlocks.Where(b => FindBlock(b.BlockName) is Block block && block.ChainType == chainType).ToList();
        }

        public void ResetInitializationBlock(string blockName)
        {
            _initializationBlocks.RemoveAll(b => b.BlockName == blockName);
        }

        public void SetInitializationBlock(string blockName)
        {
            _initializationBlocks.Add(new InitializationBlockInfo(blockName, 0));
        }

        private FlowchartStateData GetState()
        {
            var state = new FlowchartStateData();
            state.Blocks.AddRange(_executingBlocks.Select(b => new FlowchartStateData.BlockState { Name = b.BlockName, CommandIndex = b.ActiveCommandIndex }));
            state.Variables.AddRange(GetComponents<VariableBase>().Select(v => new FlowchartStateData.VariableState { Name = v.Key, Value = v.ToString() }));
            return state;
        }

        private void SetState(FlowchartStateData state)
        {
            _initializationBlocks = state.Blocks.Select(b => new InitializationBlockInfo(b.Name, b.CommandIndex)).ToList();
            foreach (var saved in state.Variables)
            {
                var variable = GetVariable(saved.Name);
                if (variable == null && int.TryParse(saved.Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number))
                {
                    SetIntVariable(saved.Name, number);
                }
                else if (variable != null)
                {
                    variable.Parse(saved.Value);
                }
            }
        }
    }
}
