/*
 * A finish popup with show and close animations, a busy flag and a closed event.
 */
using System;

namespace Common
{
    public interface IMatch3FinishWindow
    {
        event EventHandler PopupClosed;

        void PlayCloseAnimation();

        void PlayShowAnimation();

        bool IsAnimationInProgress { get; }
    }
}
