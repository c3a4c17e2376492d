/*
 * Declares a read-only integer multiplier that a celebration exposes for its main reward.
 */
namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
	public interface ICelebrationWithMultiplierEvent
	{
		int MainRewardMultiplier { get; }
	}
}
