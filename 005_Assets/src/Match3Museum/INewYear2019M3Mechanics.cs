/*
 * Toggleable mechanic contract whose SetConstraints takes per-level snowflake bounds and a turn
 * count.
 */
namespace Match3Museum
{
    public interface INewYear2019M3Mechanics
    {
        void Enable();

        void Disable();

        void SetConstraints(int minSnowflakesPerLevel, int maxSnowflakesPerLevel, int turnsToSkipAtTheEnd);
    }
}
