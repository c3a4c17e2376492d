/*
 * Kinds of HUD transaction; Unknown is the zero default.
 */
namespace Assets.scripts.Common.HUD.HudTransactions
{
    public enum HudTransactionTypes
    {
        Unknown,
        GalleryElevatorEffect
    }
}
