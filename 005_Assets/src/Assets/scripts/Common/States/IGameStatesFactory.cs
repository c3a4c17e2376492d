/*
 * Declares a factory that builds an IGameState for a given GameStateTypes value.
 */
namespace Assets.scripts.Common.States
{
    public interface IGameStatesFactory
    {
        IGameState BuildGameState(GameStateTypes type);
    }
}
