/*
 * Holds transactions that callers add and remove, reports through Any whether it holds some, and
 * raises started and stopped events.
 */
using System;

namespace Match3
{
    public interface IM3TransactionsHolder
    {
        event EventHandler TransactionStarted;
        event EventHandler TransactionStopped;

        void AddTransaction(IM3Transaction transaction);
        void RemoveTransaction(IM3Transaction transaction);

        bool Any();
    }
}
