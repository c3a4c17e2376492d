/*
 * Overrides PlayInternal to signal start and finish at once, showing nothing.
 */
using UnityEngine;

namespace Match3
{
    public class EffectMovedSlotUI : M3Effect
    {
        protected override void PlayInternal()
        {
            OnPlayStart();

            OnPlayFinish();
        }
    }
}
