namespace Match3
{
    public interface IActiveEffect
    {
        /// <summary>
        /// Seconds to wait before what follows the effect may go on.
        /// </summary>
        float GetWaitTime();
    }
}
