/*
 * Visual narrative adapter with no visuals. Show and Hide each log a line and raise Shown or
 * Hidden within the same call, and the adapter always reports itself as not in progress.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.States.Visual
{
    public class StubVisualNarrativeAdapter : IVisualNarrativeAdapter, IActionWithProgress
    {
        #region IHudElementController implementation

        public event EventHandler Shown;

        public event EventHandler Hidden;

        public void Show()
        {
            Debug.Log("StubVisualNarrativeAdapter Show");
            // Shown is raised synchronously, so a handler waiting for it runs before Show returns.
            OnShown();
        }

        public void Hide()
        {
            Debug.Log("StubVisualNarrativeAdapter Hide");
            // Hidden is likewise raised before Hide returns, with EventArgs.Empty and this adapter
            // as sender.
            OnHidden();
        }

        #endregion

        protected virtual void OnShown()
        {
            var handler = Shown;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        protected virtual void OnHidden()
        {
            var handler = Hidden;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #region IActionWithProgress implementation

        public event EventHandler<EventArgsGeneric<bool>> InProgressStateChanged;

        public event EventHandler<EventArgsGeneric<float>> ProgressChanged;

        public bool IsInProgress
        {
            // Always false, matching Show and Hide finishing within the same call.
            get { return false; }
        }

        #endregion
    }
}
