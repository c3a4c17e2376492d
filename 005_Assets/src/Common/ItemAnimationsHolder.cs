using System;
using System.Collections.Generic;
using UnityEngine;
 
namespace Common 
{
    //This class is used to keep the animation clips of an item.
    //The key is the animation type enum, parsed from the clip name.
    public class ItemAnimationsHolder<LogicAtomAnimation> : IItemAnimationsHolder<LogicAtomAnimation> where LogicAtomAnimation : struct
    {
        private readonly Animator _animator;
        private Dictionary<LogicAtomAnimation, AnimationClip> _dicClips = new Dictionary<LogicAtomAnimation, AnimationClip>();

        public ItemAnimationsHolder()
        {
            // Throws if no controller exists at this resources path, since the null result is used
            // at once.
            var R = Resources.Load<RuntimeAnimatorController>("Match3/animations/ItemAnimation");
            foreach(var clip in R.animationClips)
            {
                // Each clip name must equal a member name of LogicAtomAnimation, else Enum.Parse
                // throws; duplicate names keep the last clip.
                var key = (LogicAtomAnimation)Enum.Parse(typeof(LogicAtomAnimation), clip.name);
                _dicClips[key] = clip;
            }
        }

        //Return animation clip.
        public AnimationClip GetAnimationByType(LogicAtomAnimation tp)
        {
            // Throws KeyNotFoundException when no clip was named after this type.
            return _dicClips[tp];
        }
    }
}
