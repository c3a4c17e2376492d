/*
 * Declares a game state that can be entered and exited and that reports its GameStateTypes value.
 */
namespace Assets.scripts.Common.States
{
    using System;

    public interface IGameState
    {
        void Enter();

        void Exit();

        GameStateTypes Type { get; }
    }
}
