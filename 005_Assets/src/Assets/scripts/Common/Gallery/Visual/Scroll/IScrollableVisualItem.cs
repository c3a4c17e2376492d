/*
 * Disposable positioned item that shows a scroll item view model. It receives an ICoroutine and a
 * world camera through SetDependencies.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Scroll
{
    public interface IScrollableVisualItem : IDisposable
    {
        void SetViewModel(IScrollItemViewModel viewModel);
        Vector3 Position { get; set; }
        void SetDependencies(ICoroutine coroutine, UnityEngine.Camera worldCamera);
    }
}
