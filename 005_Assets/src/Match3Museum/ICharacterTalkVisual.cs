/*
 * Declares a talking character item component that sets its text, updates its Vector3 position,
 * and holds an ObjectiveType with a callback that takes that type.
 */
using Common;
using System;
using UnityEngine;

namespace Match3Museum
{
    public interface ICharacterTalkVisual : IItemComponent
    {
        void SetDependencies(Action<ObjectiveType> action, ObjectiveType type);
        void UpdatePosition(Vector3 pos);
        void SetText(string text);
    }
}
