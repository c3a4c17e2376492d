/*
 * Read side of a bonus config: how long a bonus level lasts and the currency pack each level type
 * pays.
 */
using Common;

namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    public interface IBonusMechanicsConfig
    {
        int BonusLevelTime { get; }

        CurrencyPack GetCurrencyPack(LevelType levelType);
    }
}
