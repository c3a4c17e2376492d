/*
 * Maps a game state type to a pooled state object. Story and Gallery states are created through
 * the pool manager with the type and context. Any other type yields null, so callers must handle a
 * null state.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.States
{
    public class GameStatesFactory : IStatesFactory<GameStateTypes>
    {
        private readonly IPoolManager _poolManager;

        public GameStatesFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        public IState<GameStateTypes> BuildState(GameStateTypes type, IContext context)
        {
            switch (type)
            {
                case GameStateTypes.Story:
                {
                    return _poolManager.Create<StoryGameState>(type, context);
                }
                case GameStateTypes.Gallery:
                {
                    return _poolManager.Create<GalleryGameState>(type, context);
                }
                default:
                // Types without a case fall through to null rather than throwing.
                return null;
            }
        }
    }
}
