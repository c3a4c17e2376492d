/*
 * Tab numbers run 0 to 5; Unknown is 1000, so the zero default is Tasks.
 */
namespace Common
{
    public enum ObjectiveTabsType
    {
        Unknown = 1000,
        Tasks = 0,
        Wardrobe = 1,
        Friends = 2,
        CrossPromo = 3,
        Newsfeed = 4,
        Photos = 5
    }
}
