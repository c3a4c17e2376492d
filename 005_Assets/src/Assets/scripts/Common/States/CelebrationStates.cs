/*
 * Enumerates nine celebration phases, numbered 0 (Inactive) through 8 (Finished) in declaration
 * order.
 */
namespace Assets.scripts.Common.States {
	public enum CelebrationStates {
		Inactive,
		Reset,
		Prepare,
		Launch,
		Run,
		LastCall,
		Ending,
		Dispose,
		Finished,
	}
}
