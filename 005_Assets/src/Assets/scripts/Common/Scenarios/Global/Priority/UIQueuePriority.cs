/*
 * Ordered priority levels from LevelM1 at -1 through Level6 at 6. MaxLevel sits at 100, leaving
 * values 7 to 99 unnamed.
 */
namespace Assets.scripts.Common.Scenarios.Global.Priority
{
    public enum UIQueuePriority
    {
        LevelM1 = -1,
        Level0 = 0,
        Level1 = 1,
        Level2 = 2,
        Level3 = 3,
        Level4 = 4,
        Level5 = 5,
        Level6 = 6,
        MaxLevel = 100
    }
}
