/*
 * A string key compared by value. Both constructors turn a null value into an empty string. ==,
 * Equals and GetHashCode all use Value, so tags that are equal find the same dictionary entry, as
 * in ComplexTimersStorage.
 */
namespace Common
{
    public class Tag
    {
        public Tag()
        {
            this.ValidateTypeIsNotNull();
        }

        public Tag(string val)
        {
            this.Value = val;
            this.ValidateTypeIsNotNull();
        }

        public string Value { get; private set; }

        private void ValidateTypeIsNotNull()
        {
            if (this.Value == null)
            {
                this.Value = string.Empty;
            }
        }

        public static bool operator ==(Tag obj1, Tag obj2)
        {
            //Handles the case where both point to the same instance or both are null.
            if (global::System.Object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            //Handle the case where obj1 is null.
            if (global::System.Object.ReferenceEquals(obj1, null))
            {
                return false;
            }

            //Handle the case where obj2 is null.
            if (global::System.Object.ReferenceEquals(obj2, null))
            {
                return false;
            }

            //Finally actually compare the values.
            return obj1.Value == obj2.Value;
        }

        public static bool operator !=(Tag obj1, Tag obj2)
        {
            return !(obj1 == obj2);
        }

        public bool Equals(Tag other)
        {
            if (global::System.Object.ReferenceEquals(null, other))
            {
                return false;
            }

            if (global::System.Object.ReferenceEquals(this, other))
            {
                return true;
            }

            return Value == other.Value;
        }

        public override bool Equals(object obj)
        {
            if (global::System.Object.ReferenceEquals(null, obj))
            {
                return false;
            }

            if (global::System.Object.ReferenceEquals(this, obj))
            {
                return true;
            }

            // The types must match exactly, so a subclass with the same value is not equal through
            // this overload.
            return obj.GetType() == this.GetType() && Equals((Tag)obj);
        }

        public override int GetHashCode()
        {
            return (Value != null ? Value.GetHashCode() : 0);
        }

        public static implicit operator string(Tag currency)
        {
            // Lets a tag be used where a string is expected, as in log messages and serialization.
            return currency.Value;
        }

        public override string ToString()
        {
            return Value;
        }

        /// <summary>
        /// Equal to any tag built from null or from an empty string.
        /// </summary>
        public static Tag EmptyTag = new Tag(string.Empty);
    }
}
