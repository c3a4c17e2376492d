/*
 * Loads the WindowsAnimations animator controller from Resources once in the constructor and
 * indexes its clips by the enum value parsed from each clip's name, so callers can fetch a clip by
 * enum key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class WindowsAnimationsHolder<LogicAtomAnimation> : IItemAnimationsHolder<LogicAtomAnimation> where LogicAtomAnimation : struct
    {
        private readonly Animator _animator;
        private Dictionary<LogicAtomAnimation, AnimationClip> _dicClips = new Dictionary<LogicAtomAnimation, AnimationClip>();

        public WindowsAnimationsHolder()
        {
            var rmc = Resources.Load<RuntimeAnimatorController>("animator/WindowsAnimations");

            foreach (var clip in rmc.animationClips)
            {
                // Enum.Parse throws ArgumentException if a clip's name matches no member of the
                // enum type.
                LogicAtomAnimation key = (LogicAtomAnimation)Enum.Parse(typeof(LogicAtomAnimation), clip.name);
                // The indexer overwrites rather than throws if two clips parse to the same key.
                _dicClips[key] = clip;
            }
        }

        public AnimationClip GetAnimationByType(LogicAtomAnimation tp)
        {
            // Throws KeyNotFoundException if no clip was registered for tp.
            return _dicClips[tp];
        }
    }
}
