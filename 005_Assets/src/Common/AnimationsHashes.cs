/*
 * Precomputes Animator hashes from the names of an enum's members when constructed, then serves
 * them by enum value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    public class AnimationsHashes<LogicAtomAnimation> : IAnimationsHashes<LogicAtomAnimation> where LogicAtomAnimation : struct
    {
        private Dictionary<LogicAtomAnimation, int> _hashes = new Dictionary<LogicAtomAnimation, int>();

        public AnimationsHashes()
        {
            Initialize();
        }

        public int GetHashByAnimations(LogicAtomAnimation anim)
        {
            return _hashes[anim];
        }

        private void Initialize()
        {
            _hashes.Clear();
            var values = Enum.GetValues(typeof(LogicAtomAnimation));
            // The loop starts at index 1, so the first value in GetValues order gets no hash, and
            // looking it up throws KeyNotFoundException.
            for (var idx = 1; idx < values.Length; idx++)
            {
                var val = (LogicAtomAnimation) values.GetValue(idx);
                // The hash comes from the member's name, so it only matches an Animator state or
                // parameter with exactly that name.
                _hashes[val] = Animator.StringToHash(val.ToString());
            }
        }
    }
}
