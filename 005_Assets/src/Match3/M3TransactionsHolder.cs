/*
 * Tracks the set of active transactions and raises TransactionStarted and TransactionStopped as
 * that set fills and empties. Callers add a transaction when work begins and remove the same
 * instance when it ends, and Any reports whether any transaction is still held.
 */
using Common;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Match3
{
    public class M3TransactionsHolder: IM3TransactionsHolder
    {
        private HashSet<IM3Transaction> _transactions = new HashSet<IM3Transaction>();

        public event EventHandler TransactionStarted;
        public event EventHandler TransactionStopped;

        public void AddTransaction(IM3Transaction transaction)
        {
            _transactions.Add(transaction);

            // Raised whenever the count is exactly one after the add, so going from an empty set
            // to one transaction signals the start.
            if (_transactions.Count == 1)
            {
                OnTransactionStarted();
            }
        }

        public void RemoveTransaction(IM3Transaction transaction)
        {
            // The guard keeps a remove on an empty set from raising TransactionStopped again.
            if (_transactions.Count > 0)
            {
                _transactions.Remove(transaction);

                if (_transactions.Count == 0)
                {
                    OnTransactionStopped();
                }
            }
        }

        public bool Any()
        {
            return _transactions.Count > 0;
        }
        
        protected virtual void OnTransactionStarted()
        {
            var handler = TransactionStarted;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        protected virtual void OnTransactionStopped()
        {
            var handler = TransactionStopped;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
