/*
 * Exposes lightning boost progress with a change event, the Reset, CanUse and Use operations, and
 * an IgnoreBomb flag.
 */
using Common;
using System;

namespace Match3
{
    public interface ILightningEnergyHandler
    {
        event EventHandler<EventArgsGeneric<float>> LightningProgressChanged;
        float CurrentBoostLightningProgress { get; }

        bool IgnoreBomb { get; set; }

        void Reset();
        void Use();
        bool CanUse();
    }
}
