/*
 * Kinds of new items the manager groups by; Unknown is the zero default.
 */
namespace Assets.scripts.Common.NewItemsNotifications
{
    public enum NewItemTypes
    {
        Unknown,
        Customization,
        Puzzle,
        Friends
    }
}
