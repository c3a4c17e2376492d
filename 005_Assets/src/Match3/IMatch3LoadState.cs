/*
 * Reports whether match-3 is loading, with StateChanged announcing a change.
 */
using System;

namespace Match3
{
    public interface IMatch3LoadState
    {
        event EventHandler StateChanged;

        bool IsLoading { get; }
    }
}
