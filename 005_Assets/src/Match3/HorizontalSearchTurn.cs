/*
 * A SearchTurn that supplies pooled HorizontalSearchTurnWorker instances, while the slots manager
 * and the common level config go to the base class.
 */
using Common;

namespace Match3
{
    public class HorizontalSearchTurn : SearchTurn
    {
        private readonly IPoolManager _poolManager;

        public HorizontalSearchTurn(ISlotsManager slotsManager, ICommonLevelConfig commonConfig, IPoolManager poolManager) : base(slotsManager, commonConfig)
        {
            _poolManager = poolManager;
        }

        protected override Worker CreateWorker()
        {
            return _poolManager.Create<HorizontalSearchTurnWorker>();
        }
    }
}
