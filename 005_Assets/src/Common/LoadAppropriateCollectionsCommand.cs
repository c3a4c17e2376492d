namespace Common
{
    /// <summary>
    /// Loads the resource collections the current mode needs. The resources manager in the build
    /// reads every resource from Resources and has no collections, so it finishes at once.
    /// </summary>
    public class LoadAppropriateCollectionsCommand : Command
    {
        public override void Do()
        {
            OnDone();
        }
    }
}
