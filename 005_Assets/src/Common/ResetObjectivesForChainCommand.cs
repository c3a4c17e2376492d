/*
 * Resets the objective of each level listed for a story chain's chapter 0, then clears the chain's
 * current task and calls OnDone.
 */
using Match3Museum;

namespace Common
{
	public class ResetObjectivesForChainCommand : Command
	{
		private readonly IProgressConfig _progressConfig;
		private readonly IObjectivesManager _objectivesManager;
		private readonly IPlayerProgress _playerProgress;
		private readonly StoryChainType _storyChainType;

		public ResetObjectivesForChainCommand(IProgressConfig progressConfig, IObjectivesManager objectivesManager,
			IPlayerProgress playerProgress, StoryChainType storyChainType)
		{
			_progressConfig = progressConfig;
			_objectivesManager = objectivesManager;
			_playerProgress = playerProgress;
			_storyChainType = storyChainType;
		}

		public override void Do()
		{
			// The 0 is the second argument to GetLevelsInfoByChapter. Only levels returned for it
			// have their objectives reset, and an empty list goes straight to clearing the task.
			foreach (var levelsInfo in _progressConfig.GetLevelsInfoByChapter(_storyChainType, 0))
			{
				_objectivesManager.ResetObjective(levelsInfo.ObjectiveType);
			}

			// Passing null leaves the chain with no current task.
			_playerProgress.SetCurrentTask(null, _storyChainType);
			OnDone();
		}
	}
}
