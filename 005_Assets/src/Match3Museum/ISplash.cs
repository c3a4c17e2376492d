using System;

namespace Match3Museum
{
    /// <summary>
    /// The loading screen: Loaded once the start is over, LoadingFinished raised then.
    /// </summary>
    public interface ISplash
    {
        event EventHandler LoadingFinished;

        bool Loaded { get; }
    }
}
