/*
 * Maps a struct pool key to its pool data and gives pool names from either a key or a string.
 */
namespace Common
{
    public interface IPoolConfig<LogicAtom, PoolData> where PoolData : IPoolData where LogicAtom : struct
    {
        void Initialize();

        PoolData GetData(LogicAtom type);

        string GetName(LogicAtom effect);

        string GetName(string effect);
    }
}
