/*
 * Visual for a named interactive object with a Transform. It takes an ICoroutine in Init, can be
 * enabled, shown or hidden, exposes IsShown, and raises Shown and Hidden.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual
{
    public interface IGalleryInteractiveObjectVisual
    {
        event EventHandler Shown;
        event EventHandler Hidden;

        Transform Transform { get; }
        string InteractiveName { get; }
        bool IsShown { get; }
        
        void Init(ICoroutine coroutine);
        void SetEnabled(bool enabledStatus);
        void Show();
        void Hide();
    }
}
