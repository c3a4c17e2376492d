/*
 * Describes how a destroyable item is drawn: a visual type, a string identifier and an arbitrary
 * custom object. Equality and hashing use only the visual type and identifier. Two descriptions
 * that differ only in CustomObject therefore compare equal and act as the same dictionary key.
 */
using System;

namespace Match3
{
    public class DestroyableItemVisualDescription : IEquatable<DestroyableItemVisualDescription>
    {
        private readonly DestroyableItemVisualTypes _visualType;
        private readonly string _identifier;
        private readonly object _customObject;

        public DestroyableItemVisualDescription(DestroyableItemVisualTypes visualType, string identifier, object customObject)
        {
            _visualType = visualType;
            _identifier = identifier;
            _customObject = customObject;
        }

        public DestroyableItemVisualTypes VisualType => _visualType;

        public string Identifier => _identifier;

        public object CustomObject => _customObject;
        
        public bool Equals(DestroyableItemVisualDescription other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // The static string.Equals is an ordinal, case-sensitive comparison and treats two
            // null identifiers as equal.
            return _visualType == other._visualType && string.Equals(_identifier, other._identifier);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact type check means a subclass instance never equals a base instance through
            // this overload.
            if (obj.GetType() != GetType()) return false;
            return Equals((DestroyableItemVisualDescription) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // The scaled visual type is XORed with the identifier's hash. unchecked lets the
                // product wrap instead of throwing, and a null identifier contributes 0.
                return ((int) _visualType * 397) ^ (_identifier != null ? _identifier.GetHashCode() : 0);
            }
        }

        public static bool operator ==(DestroyableItemVisualDescription left, DestroyableItemVisualDescription right)
        {
            // object.Equals returns true for two nulls and false for one null, otherwise it calls
            // the virtual Equals(object).
            return Equals(left, right);
        }

        public static bool operator !=(DestroyableItemVisualDescription left, DestroyableItemVisualDescription right)
        {
            return !Equals(left, right);
        }
    }
}
