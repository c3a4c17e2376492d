/*
 * Implements ITransactionHolder without any members of its own.
 */
namespace Match3Museum
{
    public class EmptyTransactionHolder : ITransactionHolder
    {
    }
}
