/*
 * Wallet operation kinds, numbered Add 0, Spend 1 and Reset 2.
 */
namespace Match3Museum
{
    public enum PlayerWalletOperations
    {
        Add, Spend, Reset
    }
}
