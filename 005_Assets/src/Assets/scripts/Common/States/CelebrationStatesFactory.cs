/*
 * Builds celebration states through the pool manager. Every named CelebrationStates value yields
 * an EmptyCelebrationState that carries that type and the given context, so each built state only
 * logs on enter and exit.
 */
using Common;

namespace Assets.scripts.Common.States
{
    public class CelebrationStatesFactory : IStatesFactory<CelebrationStates>
    {
        private readonly IPoolManager _poolManager;

        public CelebrationStatesFactory(IPoolManager poolManager)
        {
            _poolManager = poolManager;
        }

        public IState<CelebrationStates> BuildState(CelebrationStates type, IContext context)
        {
            // All eight named cases create the same class and differ only in the type value passed
            // on, which the created state reports as its Type; giving one value real behaviour
            // means changing only its case.
            switch (type)
            {
                case CelebrationStates.Dispose:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Ending:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Inactive:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.LastCall:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Prepare:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Run:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Reset:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                case CelebrationStates.Launch:
                {
                    return _poolManager.Create<EmptyCelebrationState>(type, context);
                }
                default:
                {
                    // A value outside the eight cases, such as an integer cast to the enum,
                    // returns null, so callers of BuildState must handle a null state.
                    return null;
                }
            }
        }
    }
}
