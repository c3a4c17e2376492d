/*
 * Resets the Valentine plan by clearing the player's current task in the Valentine event story
 * chain.
 */
namespace Match3Museum
{
    public class ValentinePlan : IValentinePlan
    {
        private readonly IPlayerProgress _playerProgress;

        public ValentinePlan(IPlayerProgress playerProgress)
        {
            _playerProgress = playerProgress;
        }

        public void Reset()
        {
            _playerProgress.SetCurrentTask(null, StoryChainType.ValentineEvent);
        }
    }
}
