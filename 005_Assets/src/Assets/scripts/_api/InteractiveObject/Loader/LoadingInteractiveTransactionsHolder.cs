/*
 * Tracks the set of loading transactions that are currently open and exposes one flag, raised as
 * an event, telling whether any exist. Loaders add themselves when they start work and remove
 * themselves when they finish or are reset; each change recomputes the flag from the list size.
 */
using System;
using System.Collections.Generic;
using Common;

namespace Assets.scripts._api.InteractiveObject.Loader
{
    public class LoadingInteractiveTransactionsHolder : ILoadingInteractiveTransactionsHolder
    {
        /// <summary>
        /// Holds each transaction at most once, so a repeated add does not need a matching second
        /// remove.
        /// </summary>
        private readonly List<ILoadingInteractiveTransaction> _transactions = new List<ILoadingInteractiveTransaction>();

        private bool _isAnyTransactionsInProgress;

        public event EventHandler<EventArgsGeneric<bool>> StateChanged;

        public bool IsAnyTransactionsInProgress
        {
            get => _isAnyTransactionsInProgress;
            // Fires StateChanged only on a real change, so listeners see true once when work
            // begins and false once when the last transaction leaves.
            set
            {
                if (_isAnyTransactionsInProgress != value) {
                    _isAnyTransactionsInProgress = value;
                    OnStateChanged(new EventArgsGeneric<bool>(value));
                }
            }
        }

        public void AddTransaction(ILoadingInteractiveTransaction transaction)
        {
            if (!_transactions.Contains(transaction)) {
                _transactions.Add(transaction);
            }

            // Recomputed even when the transaction was already present; after an add the count is
            // at least one, so this is always true here.
            IsAnyTransactionsInProgress = _transactions.Count > 0;
        }

        public void RemoveTransaction(ILoadingInteractiveTransaction transaction)
        {
            if (_transactions.Contains(transaction)) {
                _transactions.Remove(transaction);
            }

            // Removing an unknown transaction is a no-op on the list but still recomputes the
            // flag.
            IsAnyTransactionsInProgress = _transactions.Count > 0;
        }

        protected virtual void OnStateChanged(EventArgsGeneric<bool> e)
        {
            StateChanged?.Invoke(this, e);
        }
    }
}
