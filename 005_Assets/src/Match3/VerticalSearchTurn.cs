/*
 * Supplies SearchTurn with a vertical-scan worker from the pool manager; all of the search logic
 * runs in the base class.
 */
using Common;

namespace Match3
{
    public class VerticalSearchTurn : SearchTurn
    {
        private readonly IPoolManager _poolManager;

        public VerticalSearchTurn(ISlotsManager slotsManager, ICommonLevelConfig commonConfig, IPoolManager poolManager) : base(slotsManager, commonConfig)
        {
            _poolManager = poolManager;
        }

        protected override Worker CreateWorker()
        {
            // A worker is requested on every Search call.
            return _poolManager.Create<VerticalSearchTurnWorker>();
        }
    }
}
