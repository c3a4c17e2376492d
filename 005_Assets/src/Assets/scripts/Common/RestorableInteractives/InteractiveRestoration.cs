/*
 * Wraps a restoration counter together with its tag, celebration info and interactive type. It
 * re-raises the counter's Changed event as CounterChanged, with this object as sender. The
 * subscription made at construction lasts until Unsubscribe is called.
 */
using System;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;

namespace Assets.scripts.Common.RestorableInteractives
{
    public class InteractiveRestoration
    {
        public InteractiveRestoration(Tag tag, CelebrationTypeInfo celebrationTypeInfo, InteractiveObjectsNames interactiveType, IRestorationCounter counter)
        {
            Tag = tag;
            InteractiveType = interactiveType;
            Counter = counter;
            CelebrationTypeInfo = celebrationTypeInfo;
            Counter.Changed += CounterOnChanged;
        }

        public Tag Tag { get; private set; }

        public InteractiveObjectsNames InteractiveType { get; private set; }

        public IRestorationCounter Counter { get; private set; }

        public CelebrationTypeInfo CelebrationTypeInfo { get; private set; }

        public string StringId => InteractiveType + "_restoration";

        public event EventHandler<EventArgsGeneric<int>> CounterChanged;

        /// <summary>
        /// Passes the counter's argument on unchanged, and raises nothing when no handler is
        /// attached.
        /// </summary>
        private void CounterOnChanged(object sender, EventArgsGeneric<int> e)
        {
            if (CounterChanged != null)
                CounterChanged(this, e);
        }

        /// <summary>
        /// Call this when discarding the object so the counter stops calling it.
        /// </summary>
        public void Unsubscribe()
        {
            Counter.Changed -= CounterOnChanged;
        }
    }
}
