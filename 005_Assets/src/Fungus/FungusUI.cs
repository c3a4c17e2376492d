/*
 * Audio and click modes for dialogs and a listener with a next-line callback.
 */
using UnityEngine;

namespace Fungus
{
    public enum AudioMode
    {
        Beeps,
        SoundEffect
    }

    public enum ClickMode
    {
        Disabled,
        ClickAnywhere,
        ClickOnDialog,
        ClickOnButton
    }

    public interface IDialogInputListener
    {
        void OnNextLineEvent();
    }
}
