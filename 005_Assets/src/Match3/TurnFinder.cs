/*
 * Looks for a playable move by trying a vertical search first and falling back to a horizontal
 * search only when the vertical one finds nothing. When a candidate is found, the vertical
 * searcher refines it into the full list of matching items, the moved item is added to that list,
 * and the result is reported as found. When neither search finds a candidate, the result carries
 * no hint data and reports only whether a boost can still be used.
 */
using Common;
using Zenject;

namespace Match3
{
    public class TurnFinder : ITurnFinder
    {
        private readonly IPoolManager _poolManager;
        private readonly ISearchTurn _verticalSearchTurn;
        private readonly ISearchTurn _horizontalSearchTurn;

        public TurnFinder(IPoolManager poolManager)
        {
            _poolManager = poolManager;
            _verticalSearchTurn =  _poolManager.Create<VerticalSearchTurn>();
            _horizontalSearchTurn = _poolManager.Create<HorizontalSearchTurn>();
        }

        public MovesFound FindMoves()
        {
            var dataHelp = _verticalSearchTurn.Search();
            if (dataHelp == null)
            {
                dataHelp = _horizontalSearchTurn.Search();
                if (dataHelp == null)
                {
                    // dataHelp is null here, so Result comes only from boost availability.
                    return new MovesFound(CanUseBoost(),dataHelp);
                }
            }

            var matching = _verticalSearchTurn.TuneSearch(dataHelp.from.Index, dataHelp.to.Index,
                dataHelp.from.Layer2Item);

            dataHelp.matching = matching;
            dataHelp.matching.Add(dataHelp.from);
            return new MovesFound(true,dataHelp);
        }

        public bool CanUseBoost()
        {
            // The non-short-circuit | runs both searchers' checks even when the first one returns
            // true.
            return _verticalSearchTurn.CanUseBoost() | _horizontalSearchTurn.CanUseBoost();
        }
    }
}
