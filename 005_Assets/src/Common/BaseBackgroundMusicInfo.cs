/*
 * Picks the next clip name from a list that subclasses supply, either advancing from the last pick
 * or jumping to a random entry.
 */
using UnityEngine;

namespace Common {
    public abstract class BaseBackgroundMusicInfo : IBackgroundMusicInfo {
        private int _index;

        public abstract string Key { get; }

        public abstract string[] ClipNames { get; }

        protected BaseBackgroundMusicInfo() {
        }

        public string GenerateClip(bool continuePlaying) {
            if (continuePlaying) {
                _index++;
                // Wraps around: with three clips, index 2 advances to 0.
                _index %= ClipNames.Length;
            }
            else {
                _index = Random.Range(0, ClipNames.Length);
            }

            return ClipNames[_index];
        }
    }
}
