/*
 * Holds one background music entry: a key, an ordered list of clip names and a priority. It can be
 * written to and read back from an IDataRepository under short keys. Equality compares the key and
 * the clip list, element by element, but leaves priority out, so two entries that differ only in
 * priority compare equal.
 */
using System;
using System.Linq;
using Assets.scripts.Common;
using Match3Museum;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets.scripts._ipml.Audio.Music {
    [Serializable]
    public class BackgroundMusicInfo : ISerializableToRepository {
        [SerializeField] private string _key;
        [SerializeField] private string[] _clipNames;
        [SerializeField] private int _priority;

        public BackgroundMusicInfo() {
        }

        /// <summary>
        /// Uses the key itself as the only clip name, so ("menu", 5) yields ClipNames ["menu"].
        /// </summary>
        public BackgroundMusicInfo(string key, int priority) {
            _key = key;
            _clipNames = new[] {key};
            _priority = priority;
        }

        public BackgroundMusicInfo(string key, string[] clipNames, int priority) {
            _key = key;
            _clipNames = clipNames;
            _priority = priority;
        }

        public string Key => _key;
        public string[] ClipNames => _clipNames;
        public int Priority => _priority;

        public void Serialize(IDataRepository dic) {
            dic.Put("k", Key);
            dic.Put("c", ClipNames.ToList());
            dic.Put("p", _priority);
        }

        /// <summary>
        /// Missing entries fall back to an empty key, an empty clip array and priority 0. The
        /// result is always true, so callers cannot tell from it whether any data was present.
        /// </summary>
        public bool DeSerialize(IDataRepository dic) {
            _key = dic.Get("k", string.Empty);
            _clipNames = dic.Get("c", new System.Collections.Generic.List<string>()).ToArray();
            _priority = dic.Get("p", 0);
            return true;
        }

        public static bool operator ==(BackgroundMusicInfo obj1, BackgroundMusicInfo obj2) {
            if (ReferenceEquals(obj1, obj2)) {
                return true;
            }

            if (ReferenceEquals(obj1, null)) {
                return false;
            }

            if (ReferenceEquals(obj2, null)) {
                return false;
            }

            // The clip lists must match in length and then position by position, so ["a","b"] and
            // ["b","a"] are unequal.
            if (obj1.Key != obj2.Key || obj1.ClipNames.Length != obj2.ClipNames.Length) {
                return false;
            }

            // ReSharper disable once ReplaceWithSingleCallToAny
            return !obj1.ClipNames.Where((t, i) => t != obj2.ClipNames[i]).Any();
        }

        public static bool operator !=(BackgroundMusicInfo obj1, BackgroundMusicInfo obj2) {
            return !(obj1 == obj2);
        }
        
        public bool Equals(BackgroundMusicInfo other) {
            if (ReferenceEquals(null, other)) {
                return false;
            }

            if (ReferenceEquals(this, other)) {
                return true;
            }

            if (Key != other.Key || ClipNames.Length != other.ClipNames.Length) {
                return false;
            }

            // ReSharper disable once ReplaceWithSingleCallToAny
            return !ClipNames.Where((t, i) => t != other.ClipNames[i]).Any();
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals(null, obj)) {
                return false;
            }

            if (ReferenceEquals(this, obj)) {
                return true;
            }

            // Requires the exact same runtime type, so an instance of a derived type never equals
            // a base instance here.
            return obj.GetType() == GetType() && Equals((BackgroundMusicInfo) obj);
        }

        public override int GetHashCode() {
            // Summing the clip hashes ignores their order, which keeps equal entries hashing
            // alike. Reordered lists get the same hash but still compare unequal. Priority is left
            // out to match equality.
            return unchecked(Key.GetHashCode() + ClipNames.Aggregate(0, (sum, c) => unchecked(sum + c.GetHashCode())));
        }
    }
}
