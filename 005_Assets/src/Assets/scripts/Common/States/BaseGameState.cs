/*
 * Base for top-level game states. On Enter it registers its currency bindings, shows its HUD
 * groups and adds its chain filters; on Exit it undoes each of these through the same shared
 * services. Subclasses fix the three lists in their constructor call. They override Enter and
 * Exit, calling the base first, then doing their own setup or cleanup.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Bindings;
using Assets.scripts.Common.Chains;
using Assets.scripts.Common.HUD;

namespace Assets.scripts.Common.States
{
    public abstract class BaseGameState : IState<GameStateTypes>
    {
        private readonly List<CurrencyBindingWithPriority> _bindings;
        private readonly ICurrencyBindings _currencyBindings;
        private readonly IHudModel _hudModel;
        private readonly HudGroupTypes[] _visibleHudElements;
        private readonly IChainsFilterAggregator _chainsFilterAggregator;
        private readonly ChainFilterTypes[] _availableChainFilters;

        protected BaseGameState(GameStateTypes type, List<CurrencyBindingWithPriority> bindings, ICurrencyBindings currencyBindings, IHudModel hudModel, HudGroupTypes[] visibleHudElements, IChainsFilterAggregator chainsFilterAggregator, ChainFilterTypes[] availableChainFilters, IContext context)
        {
            Type = type;
            _bindings = bindings;
            _currencyBindings = currencyBindings;
            _hudModel = hudModel;
            _visibleHudElements = visibleHudElements;
            _chainsFilterAggregator = chainsFilterAggregator;
            _availableChainFilters = availableChainFilters;
            Context = context;
        }

        #region IState implementation

        public GameStateTypes Type { get; private set; }

        public IContext Context { get; private set; }

        public virtual void Enter() 
        {
            // Each binding object is added whole here, while Exit removes it by its Tag alone, so
            // the Tag is what links this add to its later removal.
            foreach (var binding in _bindings)
            {
                _currencyBindings.AddCurrencyBinding(binding);
            }

            // The same array drives Exit, which passes false for these groups, so the groups shown
            // and hidden always match.
            foreach (var el in _visibleHudElements)
            {
                _hudModel.SetVisible(el, true);
            }

            foreach (var filter in _availableChainFilters)
            {
                // Filters are added and later removed by value from the same array, so a state
                // removes only the filters it listed.
                _chainsFilterAggregator.AddFilter(filter);
            }
        }

        public virtual void Exit() 
        {
            foreach (var binding in _bindings)
            {
                _currencyBindings.RemoveCurrencyBinding(binding.Tag);
            }

            foreach (var el in _visibleHudElements)
            {
                _hudModel.SetVisible(el, false);
            }

            foreach (var filter in _availableChainFilters)
            {
                _chainsFilterAggregator.RemoveFilter(filter);
            }
        }

        #endregion
    }
}
