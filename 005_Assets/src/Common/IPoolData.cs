/*
 * One pool entry: its type as an int, its initial count, cached effects and requirements.
 */
using System.Collections.Generic;

namespace Common
{
    public interface IPoolData
    {
        int GetDataType();

        int GetInitialCount();

        List<CachedEffect> CachedEffects { get; }
        List<string> Requirements { get; }
    }
}
