/*
 * Tracks loading transactions that callers add and remove. IsAnyTransactionsInProgress and the
 * bool carried by StateChanged tell whether any of them are still in progress.
 */
namespace Assets.scripts._api.InteractiveObject.Loader {
	public interface ILoadingInteractiveTransactionsHolder {
		event System.EventHandler<global::Common.EventArgsGeneric<bool>> StateChanged;

		bool IsAnyTransactionsInProgress { get; }

		void AddTransaction(ILoadingInteractiveTransaction transaction);
		void RemoveTransaction(ILoadingInteractiveTransaction transaction);
	}
}
