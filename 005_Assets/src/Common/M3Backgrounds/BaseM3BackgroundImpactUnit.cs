/*
 * Base for background sources that report match-3 backgrounds through BackgroundAdded and
 * BackgroundRemoved events. Init and Dispose do nothing here, so subclasses override them to start
 * and stop reporting.
 */
using System;

namespace Common.M3Backgrounds
{
    public class BaseM3BackgroundImpactUnit : IM3BackgroundImpactUnit, IDisposable
    {
        protected virtual void OnBackgroundAdded(EventArgsGeneric<M3Background> e)
        {
            var handler = BackgroundAdded;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnBackgroundRemoved(EventArgsGeneric<M3Background> e)
        {
            var handler = BackgroundRemoved;
            if (handler != null) handler(this, e);
        }

        public event EventHandler<EventArgsGeneric<M3Background>> BackgroundAdded;
        public event EventHandler<EventArgsGeneric<M3Background>> BackgroundRemoved;

        public virtual void Init()
        {

        }

        public virtual void Dispose()
        {

        }
    }
}
