using System;
using Common;

namespace Match3
{
    /// <summary>
    /// Explodes bombs; EndBombExplode carries the exploded bomb's type.
    /// </summary>
    public interface IBombHandler
    {
        event EventHandler<EventArgsGeneric<ItemType>> EndBombExplode;

        /// <summary>
        /// False when the slot holds no bomb.
        /// </summary>
        bool Explode(ISlot slot);
    }
}
