/*
 * At construction, obtains four match-3 rule objects from the pool manager and keeps references to
 * them in a list.
 */
using System.Collections.Generic;
using Common;

namespace Match3
{
    public class M3MechanicsHandler : IM3MechanicsHandler
    {
        private readonly IPoolManager _poolManager;

        private readonly List<IM3Rule> _m3Rules = new List<IM3Rule>();

        public M3MechanicsHandler(IPoolManager poolManager)
        {
            _poolManager = poolManager;
            // Rules are added in this order: end-of-turn swap, sparks, fade, then extra-type
            // collection.
            _m3Rules.Add(_poolManager.Create<SwapAtTheEndOfTurnRule>());
            _m3Rules.Add(_poolManager.Create<SpawnSparksRule>());
            _m3Rules.Add(_poolManager.Create<HandleFadeRule>());
            _m3Rules.Add(_poolManager.Create<CollectAdditionalTypesLayer1Rule>());
        }
    }
}
