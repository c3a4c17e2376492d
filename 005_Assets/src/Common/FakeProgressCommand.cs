namespace Common
{
    /// <summary>
    /// A boot step whose real work waits on others; subclasses call base.Do first and OnDone when
    /// their work ends.
    /// </summary>
    public abstract class FakeProgressCommand : Command
    {
        protected FakeProgressCommand(ICoroutine coroutine)
        {
        }

        public override void Do()
        {
        }
    }
}
