/*
 * Builds a lookup from each value of the enum type parameter to an animation clip, filled once in
 * the constructor from the controller at resource path animator/scene_object; each clip's name
 * must be a member name of that enum.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class SceneObjectAnimationsHolder<LogicAtomAnimation> : IItemAnimationsHolder<LogicAtomAnimation>
    where LogicAtomAnimation: struct
    {
        private readonly Animator _animator;
        private Dictionary<LogicAtomAnimation, AnimationClip> _dicClips = new Dictionary<LogicAtomAnimation, AnimationClip>();

        public SceneObjectAnimationsHolder()
        {
            RuntimeAnimatorController res = Resources.Load<RuntimeAnimatorController>("animator/scene_object");
            foreach(AnimationClip clip in res.animationClips)
            {
                // Enum.Parse throws if a clip name matches no member; if two clips name the same
                // member, the later one wins.
                var logicAtomAnimation = (LogicAtomAnimation)Enum.Parse(typeof(LogicAtomAnimation), clip.name);
                _dicClips[logicAtomAnimation] = clip;
            }
        }

        public AnimationClip GetAnimationByType(LogicAtomAnimation tp)
        {
            // Throws KeyNotFoundException for a value that no clip is named after.
            return _dicClips[tp];
        }
    }
}
