/*
 * Relays celebration background ids to subscribers without storing them: AddBackground raises
 * BackgroundAdded and RemoveBackground raises BackgroundRemoved with the same string. Nothing is
 * deduplicated or checked, so adding one id twice notifies listeners twice, and removing an id
 * that was never added still raises the event.
 */
using System;

namespace Common.M3Backgrounds
{
    public class CelebrationBackgroundsHolder : ICelebrationBackgroundsHolder
    {
        public event EventHandler<EventArgsGeneric<string>> BackgroundAdded;
        public event EventHandler<EventArgsGeneric<string>> BackgroundRemoved;

        public void AddBackground(string background)
        {
            OnBackgroundAdded(new EventArgsGeneric<string>(background));
        }

        public void RemoveBackground(string background)
        {
            OnBackgroundRemoved(new EventArgsGeneric<string>(background));
        }

        protected virtual void OnBackgroundAdded(EventArgsGeneric<string> e)
        {
            EventHandler<EventArgsGeneric<string>> handler = BackgroundAdded;
            handler?.Invoke(this, e);
        }

        protected virtual void OnBackgroundRemoved(EventArgsGeneric<string> e)
        {
            EventHandler<EventArgsGeneric<string>> handler = BackgroundRemoved;
            handler?.Invoke(this, e);
        }
    }
}
