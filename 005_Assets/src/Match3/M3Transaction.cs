/*
 * Carries one transaction type, fixed at construction, as an object that a transaction holder can
 * add and remove.
 */
using Common;

namespace Match3
{
    public class M3Transaction :IM3Transaction
    {
        public M3Transaction(M3TransactionTypes transactionType)
        {
            TransactionType = transactionType;
        }

        public M3TransactionTypes TransactionType { get; private set; }
    }
}
