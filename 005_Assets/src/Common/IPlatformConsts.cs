/*
 * Per-platform values: a market link and a platform name.
 */
namespace Common
{
    public interface IPlatformConsts
    {
        string MarketLink { get; }

        string PlatformName { get; }
    }
}
