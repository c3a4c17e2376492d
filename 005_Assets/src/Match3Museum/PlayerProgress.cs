using System;
using System.Linq;
using Assets.scripts._api.LocationMap;

namespace Match3Museum
{
    public class PlayerProgress : IPlayerProgress
    {
        private readonly IStoryLocationsModel _storyLocationsModel;

        public PlayerProgress(IStoryLocationsModel storyLocationsModel, IGameInitializator gameInitializator)
        {
            _storyLocationsModel = storyLocationsModel;
            gameInitializator.UpdateGameStateFromRepository += (sender, e) =>
            {
                var saved = e.SomeObject.Get<FlowchartStateData>("flow_blocks").Blocks.FirstOrDefault();
                CurrentExecutingBlocks = saved != null ? new ExecutingBlockInfo(saved.Name, saved.CommandIndex) : new ExecutingBlockInfo(string.Empty, 0);
            };
        }

        public event EventHandler AudioSettingsChanged;

        public event EventHandler LevelChanged;

        public int PlayerLevel { get; private set; } = 1;

        public bool IsEnabledMusic { get; private set; } = true;

        public MapNames CurrentLocation => _storyLocationsModel.CurrentLocation;

        public ExecutingBlockInfo CurrentExecutingBlocks { get; private set; } = new ExecutingBlockInfo(string.Empty, 0);
    }
}
