/*
 * Identifies the source of a mechanic by its celebration type, with value equality so it can key a
 * dictionary. Two senders are equal when their types match, whichever instances they are. The hash
 * is the enum's integer value, so equal senders always hash alike.
 */
using Assets.External.Match3.scripts._api.Celebrations;

namespace Assets.External.Match3.scripts.Mechanics
{
    public class M3MechanicsSender
    {
        public CelebrationType CelebrationType { get; private set; }

        public M3MechanicsSender(CelebrationType type)
        {
            CelebrationType = type;
        }

        public override string ToString()
        {
            return CelebrationType.ToString();
        }

        /// <summary>
        /// Both null gives true, exactly one null gives false, and otherwise the celebration types
        /// decide.
        /// </summary>
        public static bool operator ==(M3MechanicsSender obj1, M3MechanicsSender obj2)
        {
            if (ReferenceEquals(obj1, obj2))
            {
                return true;
            }
            if (ReferenceEquals(obj1, null))
            {
                return false;
            }
            if (ReferenceEquals(obj2, null))
            {
                return false;
            }

            return obj1.CelebrationType == obj2.CelebrationType;
        }

        public static bool operator !=(M3MechanicsSender obj1, M3MechanicsSender obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// object.Equals boxes both enum values and compares them, which gives the same answer as
        /// comparing with ==.
        /// </summary>
        protected bool Equals(M3MechanicsSender other)
        {
            return Equals(CelebrationType, other.CelebrationType);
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

            // This is an exact runtime type check, so an instance of a derived class never equals
            // a plain sender, even when the types match.
            if (obj.GetType() != GetType()) return false;
            return Equals((M3MechanicsSender) obj);
        }

        public override int GetHashCode()
        {
            return (int) CelebrationType;
        }
    }
}
