using System;
using Common;

namespace Match3
{
    /// <summary>
    /// An effect being played; ActiveEffect is its visual, null when it shows none.
    /// </summary>
    public interface IEffect
    {
        event EventHandler<EventArgsGeneric<ISlot, TypeOfEffect, object>> PlayFihish;

        IActiveEffect ActiveEffect { get; }
    }
}
