/*
 * Shows one interactive object and raises Done once the object reports a visibility change.
 * Execute subscribes to VisibleChanged before it calls Show, so a change raised during Show is
 * still caught.
 */
using System;
using Match3Museum;

namespace Common
{
	// ReSharper disable once ClassNeverInstantiated.Global
    public class ShowInteractiveCommand : IInteractiveCommand
    {
        public event EventHandler Done;
        public IInteractiveObjectVisual InteractiveObject { get; private set; }
        private readonly bool _force;

        public ShowInteractiveCommand(bool force = false)
        {
            _force = force;
        }

        public void Execute(IInteractiveObjectVisual interactiveObject)
        {
            InteractiveObject = interactiveObject;

            // A null object has nothing to show, so Done fires at once, synchronously inside
            // Execute.
            if (interactiveObject == null)
            {
                OnDone();
                return;
            }

            interactiveObject.VisibleChanged += HandleInteractiveObjectShown;
            interactiveObject.Show(_force);
        }

        private void HandleInteractiveObjectShown(object sender, EventArgsGeneric<bool> e)
        {
            ((IInteractiveObjectVisual)sender).VisibleChanged -= HandleInteractiveObjectShown;
            OnDone();
        }

        protected virtual void OnDone()
        {
            var handler = Done;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
