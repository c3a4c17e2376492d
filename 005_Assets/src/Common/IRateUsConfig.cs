/*
 * Gives the minimum level setting for showing the rate-us window.
 */
namespace Common
{
    public interface IRateUsConfig
    {
        int MinLevelToShow { get; }
    }
}
