namespace Assets.External.Match3.scripts._api.Celebrations
{
    using Common;

    /// <summary>
    /// Timers are keyed by Tag and compared by its string value.
    /// </summary>
    public interface IComplexTimersStorage
    {
        void RegisterTimer(Tag tag);
        /// <summary>
        /// Returns null for a tag that was never registered.
        /// </summary>
        IComplexTimer GetTimer(Tag tag);
        bool HasTimer(Tag tag);
    }
}
