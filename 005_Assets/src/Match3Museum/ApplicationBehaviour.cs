/*
 * Unity calls the pause and quit messages on this MonoBehaviour, and it passes them on as events.
 * It also serves as the coroutine host for services that are not scene objects.
 */
using System;
using System.Collections;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The scene object that runs the services' coroutines and hands on the engine's pause and quit
    /// messages.
    /// </summary>
    public class ApplicationBehaviour : MonoBehaviour, ICoroutine, IApplication
    {
        public event EventHandler PauseApp;
        public event EventHandler ResumeApp;
        public event EventHandler<EventArgsGeneric<bool>> ApplicationPause;
        public event EventHandler ApplicationQuit;

        /// <summary>
        /// Must be run as a coroutine. It waits countFrames end-of-frame points and then calls
        /// back; with 0 or less it calls back on the first step.
        /// </summary>
        public IEnumerator WaitEndFrame(int countFrames, Action callbackDone)
        {
            for (var i = 0; i < countFrames; i++)
            {
                yield return new WaitForEndOfFrame();
            }
            callbackDone();
        }

        private void OnApplicationPause(bool pause)
        {
            // true raises PauseApp and false raises ResumeApp; ApplicationPause then follows with
            // the flag either way.
            Raise(pause ? PauseApp : ResumeApp);
            // The handler is copied into a local so the null check and the call both use the same
            // delegate.
            var handler = ApplicationPause;
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<bool>(pause));
            }
        }

        private void OnApplicationQuit()
        {
            Raise(ApplicationQuit);
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
