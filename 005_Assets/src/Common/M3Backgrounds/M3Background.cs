/*
 * Holds an id and a priority as an immutable value with equality by both fields, so two
 * backgrounds with the same id and priority compare and hash the same.
 */
namespace Common.M3Backgrounds
{
    using System;
    
    public struct M3Background : IEquatable<M3Background>
    {
        private readonly string _id;
        private readonly int _priority;
    
        public M3Background(string id, int priority)
        {
            _id = id;
            _priority = priority;
        }
    
        public string Id
        {
            get { return _id; }
        }
        
        public int Priority
        {
            get { return _priority; }
        }
        
        public bool Equals(M3Background other)
        {
            // Static string.Equals treats two null ids as equal instead of throwing.
            return string.Equals(_id, other._id) && _priority == other._priority;
        }
    
        public override bool Equals(object obj)
        {
            // A null or a boxed value of another type is never equal.
            if (ReferenceEquals(null, obj)) return false;
            return obj is M3Background && Equals((M3Background) obj);
        }
        
        public override int GetHashCode()
        {
            unchecked
            {
                // A null id hashes as 0, so a null id with priority 5 gives 5; unchecked lets the
                // multiplication wrap on overflow.
                return ((_id != null ? _id.GetHashCode() : 0) * 397) ^ _priority;
            }
        }
    
        public static bool operator ==(M3Background left, M3Background right)
        {
            return left.Equals(right);
        }
    
        public static bool operator !=(M3Background left, M3Background right)
        {
            return !left.Equals(right);
        }        
    }
}
