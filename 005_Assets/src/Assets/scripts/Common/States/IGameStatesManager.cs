/*
 * Declares a state manager whose SetState method takes a GameStateTypes value.
 */
namespace Assets.scripts.Common.States
{
    public interface IGameStatesManager
    {
        void SetState(GameStateTypes type);
    }
}
