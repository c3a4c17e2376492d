/*
 * Relays a call to OnAnimationFinished, such as from an animation event, as an event with this
 * component as sender.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    public class AnimationFinishedCallbackComponent : MonoBehaviour
    {
        public event EventHandler AnimationFinished;

        public void OnAnimationFinished()
        {
            var handler = AnimationFinished;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
