using System;
using System.Collections;

namespace Match3
{
    /// <summary>
    /// An effect played on a slot; it shows nothing of its own and finishes on the next frame.
    /// </summary>
    public class M3Effect : IEffect
    {
        public event EventHandler PlayFinish;

        public ISlot Slot { get; private set; }

        public TypeOfEffect TypeOfEffect { get; private set; }

        public IActiveEffect ActiveEffect { get; protected set; }

        public IEnumerator Play(ISlot slot, TypeOfEffect typeOfEffect)
        {
            Slot = slot;
            TypeOfEffect = typeOfEffect;
            return PlayEffectFromPrefab();
        }

        protected virtual IEnumerator PlayEffectFromPrefab()
        {
            yield return null;
            OnPlayFinish();
        }

        protected void OnPlayFinish()
        {
            PlayFinish?.Invoke(this, EventArgs.Empty);
        }
    }
}
