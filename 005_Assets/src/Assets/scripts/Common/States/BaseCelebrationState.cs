/*
 * Abstract celebration state holding its CelebrationStates kind and a shared IContext; subclasses
 * supply Enter and Exit.
 */
namespace Assets.scripts.Common.States
{
    public abstract class BaseCelebrationState : IState<CelebrationStates>
    {
        public CelebrationStates Type { get; private set; }
        public IContext Context { get; private set; }

        protected BaseCelebrationState(CelebrationStates type, IContext context)
        {
            Type = type;
            Context = context;
        }

        public abstract void Enter();

        public abstract void Exit();
    }
}
