/*
 * Declares a UI hook that displays an integer multiplier.
 */
namespace Match3Museum
{
    public interface IEventUIWithMultiplier 
    {
        void ShowMultiplierInfo(int multiplier);
    }
}
