/*
 * Declares a config that picks an AdConfigItem for a given level number.
 */
namespace Match3Museum
{
    public interface IForcedAdConfig
    {
        AdConfigItem GetAppropriateItem(int levelNumber);
    }
}
