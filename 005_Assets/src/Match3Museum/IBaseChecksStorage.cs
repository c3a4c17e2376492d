/*
 * Declares a checks store that exposes IsPassed and HasConditions, a PassedStateChanged event, and
 * a Subscribe and Unsubscribe pair.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
    public interface IBaseChecksStorage
    {
        event EventHandler PassedStateChanged;

        void Subscribe();
        void Unsubscribe();

        bool IsPassed { get; }
        bool HasConditions { get; }
    }
}
