/*
 * Component pools keyed either by a struct type or by a string name; an item taken with GetItem is
 * handed back through ReturnItem under the same key, and Free clears the pools.
 */
namespace Common
{
    public interface IPoolGameObjectsManager<PoolType, PoolData, MonoComponent> 
        where PoolData : IPoolData 
        where PoolType : struct
        where MonoComponent: IItemComponent
    {
        void Initialize();
        MonoComponent GetItem(PoolType type);
        MonoComponent GetItem(string type);
        void Free();

        void ReturnItem(PoolType poolType, MonoComponent component);
        void ReturnItem(string poolType, MonoComponent component);
    }
}
