/*
 * Declares a transaction whose single member reports its M3TransactionTypes value.
 */
namespace Match3
{
    public interface IM3Transaction
    {
        M3TransactionTypes TransactionType { get; }
    }
}
