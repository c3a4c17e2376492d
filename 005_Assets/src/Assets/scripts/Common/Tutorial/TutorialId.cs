/*
 * Wraps a tutorial identifier string with value equality. Two instances are equal when their Id
 * strings match, the hash code follows the string, and the id converts implicitly to a string and
 * prints as itself. Both constructors turn a null id into an empty string, so Id is never null
 * after construction.
 */
using System;

namespace Assets.scripts.Common.Tutorial
{
    public class TutorialId
    {
        public TutorialId()
        {
            ValidateTypeIsNotNull();
        }

        public TutorialId(string id)
        {
            Id = id;
            ValidateTypeIsNotNull();
        }

        public string Id { get; private set; }

        private void ValidateTypeIsNotNull()
        {
            if (Id == null)
                Id = String.Empty;
        }

        /// <summary>
        /// Two null references compare equal, while null against a non-null instance is unequal.
        /// </summary>
        public static bool operator == (TutorialId obj1, TutorialId obj2)
        {
            if (ReferenceEquals(obj1, obj2))
                return true;
            if (ReferenceEquals(obj1, null))
                return false;
            if (ReferenceEquals(obj2, null))
                return false;

            return obj1.Id == obj2.Id;
        }

        public static bool operator != (TutorialId obj1, TutorialId obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(TutorialId other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Id == other.Id;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The runtime types must match exactly, so a subclass instance with the same Id is not
            // equal through this overload.
            return obj.GetType() == GetType() && Equals((TutorialId) obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public static implicit operator string(TutorialId currency)
        {
            return currency.Id;
        }

        public override string ToString()
        {
            return Id;
        }
    }
}
