/*
 * State manager for game states with a fresh Context and no transitions; on the first entry into a
 * state, it exits every other available state.
 */
using System.Linq;
using Common;

namespace Assets.scripts.Common.States
{
    public class GameStatesManager : StatesManager<GameStateTypes>
    {
        public GameStatesManager(IStatesFactory<GameStateTypes> statesFactory) : base(statesFactory, new Context(), new EmptyTransitionsProvider<GameStateTypes>())
        {
        }

        protected override void OnFirstEnter(GameStateTypes type)
        {
            base.OnFirstEnter(type);

            foreach (var s in _availableStates.Where(s => !s.Type.Equals(type)))
            {
                s.Exit();
            }
        }
    }
}
