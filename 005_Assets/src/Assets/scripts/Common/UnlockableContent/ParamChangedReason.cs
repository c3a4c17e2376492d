/*
 * Marks a parameter change as coming from either CoreFlow or Internal.
 */
namespace Assets.scripts.Common.UnlockableContent {
	public enum ParamChangedReason {
		CoreFlow,
		Internal
	}
}
