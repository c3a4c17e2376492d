/*
 * Base for win-window animation controllers. It keeps the WinWindow, leaves Init and Play to
 * subclasses, and lets them raise AnimationFinished through OnAnimationFinished. Unsubscribe does
 * nothing unless it is overridden.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    public abstract class WinWindowAnimationBaseController : IWinWindowAnimationController
    {
        public event EventHandler AnimationFinished;

        public WinWindow WinWindow { get; private set; }

        protected WinWindowAnimationBaseController(WinWindow winWindow)
        {
            WinWindow = winWindow;
        }

        public abstract void Init();

        public abstract void Play();

        public virtual void Unsubscribe()
        {
        }

        protected void OnAnimationFinished()
        {
            AnimationFinished?.Invoke(this, EventArgs.Empty);
        }
    }
}
