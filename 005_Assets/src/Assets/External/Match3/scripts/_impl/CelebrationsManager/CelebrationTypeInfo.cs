/*
 * A Unity-serializable value that names a celebration by its type and an optional subtype.
 * FullName builds a readable label from both. Equality and hashing use both fields, and subtypes
 * are compared as plain strings, so null and empty count as different.
 */
namespace Assets.External.Match3.scripts._impl.CelebrationsManager
{
    using JetBrains.Annotations;
    using scripts._api.Celebrations;
    using UnityEngine;

    [System.Serializable]
    public struct CelebrationTypeInfo
    {
        public CelebrationTypeInfo(CelebrationType celebrationType, [CanBeNull] string celebrationSubType)
        {
            // Clearing to default first makes sure every field is assigned before the constructor
            // sets the two it cares about.
            this = default(CelebrationTypeInfo);
            _celebrationType = celebrationType;
            _celebrationSubType = celebrationSubType;
        }

        [SerializeField] private CelebrationType _celebrationType;
        [SerializeField] private string _celebrationSubType;

        public CelebrationType CelebrationType
        {
            get { return _celebrationType; }
        }

        public string CelebrationSubType
        {
            get { return _celebrationSubType; }
        }

        public string FullName
        {
            get
            {
                // One fixed pair, Restoration with "museum_lobby_thinker", maps to a fixed name.
                // Any other value gives the enum name, plus a space and the subtype when the
                // subtype is not empty; for example, subtype "a" gives "<type> a", and a null
                // subtype gives just "<type>".
                return
                    this.CelebrationType == CelebrationType.Restoration && this.CelebrationSubType == "museum_lobby_thinker"
                        ? "PoseidonRestoration"
                        : this.CelebrationType + (!string.IsNullOrEmpty(this.CelebrationSubType)
                              ? " " + this.CelebrationSubType
                              : string.Empty);
            }
        }

        public override bool Equals(object obj)
        {
            if (!(obj is CelebrationTypeInfo))
            {
                return false;
            }

            var that = (CelebrationTypeInfo) obj;
            return _celebrationType == that._celebrationType && _celebrationSubType == that._celebrationSubType;
        }

        public override int GetHashCode()
        {
            // Both fields feed the hash, so values that are equal hash alike; the default comparer
            // also handles a null subtype.
            int hashCode = 1807871050;
            hashCode = hashCode * -1521134295 + _celebrationType.GetHashCode();
            hashCode = hashCode * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(_celebrationSubType);
            return hashCode;
        }
        public static bool operator ==(CelebrationTypeInfo obj1, CelebrationTypeInfo obj2)
        {
            // Compares the same two fields as Equals, so == and Equals always agree.
            return obj1.CelebrationType == obj2.CelebrationType &&
                   obj1._celebrationSubType == obj2._celebrationSubType;
        }

        public static bool operator !=(CelebrationTypeInfo obj1, CelebrationTypeInfo obj2)
        {
            return !(obj1 == obj2);
        }
    }
}
