/*
 * Declares a game play manager with a single Initialization call.
 */
using Assets.scripts.Common.Scenarios.Global;

namespace Match3Museum
{
    public interface IGamePlayManager
    {
        void Initialization();
    }
}
