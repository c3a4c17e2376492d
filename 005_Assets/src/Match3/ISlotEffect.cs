namespace Match3
{
    /// <summary>
    /// One effect per slot; Play takes no arguments, so everything it needs is set up before the
    /// call.
    /// </summary>
    public interface ISlotEffect
    {
        /// <summary>
        /// Play effect
        /// </summary>
        void Play();
    }
}
