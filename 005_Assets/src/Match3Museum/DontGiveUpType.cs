/*
 * Wraps a string behind predefined static instances, compares by that string and stores it under
 * one repository key. Equality, hashing and both operators all go through the wrapped string, so a
 * deserialized instance equals the static field holding the same text.
 */
using Assets.scripts.Common;

namespace Match3Museum
{
    public class DontGiveUpType : ISerializableToRepository, System.IEquatable<DontGiveUpType>
    {
        public static readonly DontGiveUpType Unknown = new DontGiveUpType(string.Empty);
        public static readonly DontGiveUpType Halloween = new DontGiveUpType("Bats");
        public static readonly DontGiveUpType Gallery = new DontGiveUpType("Gallery");
        public static readonly DontGiveUpType Snowflakes = new DontGiveUpType("Snowflakes");
        public static readonly DontGiveUpType NewYear2019 = new DontGiveUpType("NewYear2019");
        public static readonly DontGiveUpType Valentine2019 = new DontGiveUpType("Valentine2019");

        private string _type;

        /// <summary>
        /// Leaves _type null, so the instance hashes to 0 and is not equal to Unknown, whose string
        /// is empty.
        /// </summary>
        public DontGiveUpType()
        {
        }

        public DontGiveUpType(string type)
        {
            _type = type;
        }

        public string Type => _type;

        #region Equality

        public bool Equals(DontGiveUpType other)
        {
            if (ReferenceEquals(null, other))
            {
                return false;
            }
            if (ReferenceEquals(this, other))
            {
                return true;
            }
            // Compares the strings ordinally and case-sensitively, so separate instances with the
            // same text are equal.
            return string.Equals(_type, other._type);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires the exact runtime type, so a subclass instance never equals a base
            // instance.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((DontGiveUpType)obj);
        }

        public override int GetHashCode()
        {
            return (_type == null ? 0 : _type.GetHashCode());
        }

        public static bool operator ==(DontGiveUpType left, DontGiveUpType right)
        {
            // The static object.Equals returns true for two nulls and false for one null before
            // calling the override.
            return Equals(left, right);
        }

        public static bool operator !=(DontGiveUpType left, DontGiveUpType right)
        {
            return !Equals(left, right);
        }

        #endregion

        public void Serialize(IDataRepository dataRepository)
        {
            // The key "t" must match the one read in DeSerialize.
            dataRepository.Put("t", _type);
        }

        public bool DeSerialize(IDataRepository dic)
        {
            // A missing key yields the empty string, which makes the instance equal to Unknown;
            // this method always returns true.
            _type = dic.Get("t", string.Empty);
            return true;
        }
    }
}
