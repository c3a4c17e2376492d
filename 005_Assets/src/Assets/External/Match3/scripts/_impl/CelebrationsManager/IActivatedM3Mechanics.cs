namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
	/// <summary>
	/// Board mechanics turned on for the duration of an event.
	/// </summary>
	public interface IActivatedM3Mechanics
	{
		void Enable();
		void Disable();
	}

	public interface ICelebrationWithMultiplierEvent
	{
		int MainRewardMultiplier { get; }
	}
}
