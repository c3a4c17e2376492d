/*
 * A HUD transaction known only by its HudTransactionTypes kind.
 */
namespace Assets.scripts.Common.HUD.HudTransactions
{
    public interface IHudTransaction
    {
        HudTransactionTypes Type { get; }
    }
}
