/*
 * Orders scenarios by an integer taken from a UIQueuePriority value, and a parameterless instance
 * holds 0. The comparison operators treat null as lower than any instance and two nulls as equal,
 * while CompareTo and Equals compare the stored integers directly.
 */
#region

using System;

#endregion

namespace Assets.scripts.Common.Scenarios.Global.Priority
{
    public class ScenarioPriority : IComparable<ScenarioPriority>
    {
        private readonly int _priority;

        /// <summary>
        /// Leaves _priority at 0, the value Default produces.
        /// </summary>
        public ScenarioPriority()
        {
        }

        public ScenarioPriority(UIQueuePriority priority)
        {
            _priority = (int) priority;
        }

        /// <summary>
        /// Returns a fresh instance on each call, so compare Default results with == or Equals, not
        /// by reference.
        /// </summary>
        public static ScenarioPriority Default
        {
            get
            {
                return new ScenarioPriority();
            }
        }

        /// <summary>
        /// Null sorts lowest: null &lt; x is true for a non-null x, x &lt; null is false, and null
        /// &lt; null is false.
        /// </summary>
        public static bool operator <(ScenarioPriority first, ScenarioPriority second)
        {
            if (ReferenceEquals(second, null))
            {
                return false;
            }
            if (ReferenceEquals(first, null))
            {
                return true;
            }
            return first._priority < second._priority;
        }

        public static bool operator >(ScenarioPriority first, ScenarioPriority second)
        {
            if (ReferenceEquals(first, null))
            {
                return false;
            }
            if (ReferenceEquals(second, null))
            {
                return true;
            }
            return first._priority > second._priority;
        }

        /// <summary>
        /// Combines &lt; with ==, so two nulls satisfy both &lt;= and &gt;=, null &lt;= x is true
        /// and x &lt;= null is false.
        /// </summary>
        public static bool operator <=(ScenarioPriority first, ScenarioPriority second)
        {
            return first < second || first == second;
        }

        public static bool operator >=(ScenarioPriority first, ScenarioPriority second)
        {
            return first > second || first == second;
        }

        public static bool operator ==(ScenarioPriority first, ScenarioPriority second)
        {
            if (ReferenceEquals(first, null) && ReferenceEquals(second, null))
            {
                return true;
            }
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            {
                return false;
            }
            return first._priority == second._priority;
        }

        public static bool operator !=(ScenarioPriority first, ScenarioPriority second)
        {
            return !(first == second);
        }

        protected bool Equals(ScenarioPriority other)
        {
            return _priority == other._priority;
        }

        /// <summary>
        /// Yields -1, 0 or 1 from the stored integers, e.g. 2 against 5 gives -1 and 5 against 2
        /// gives 1.
        /// </summary>
        public int CompareTo(ScenarioPriority other)
        {
            return _priority <= other._priority ? (_priority == other._priority ? 0 : -1) : 1;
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
            // Requires the exact runtime type, so a subclass instance never equals a base instance
            // with the same value.
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ScenarioPriority) obj);
        }

        /// <summary>
        /// Uses the stored integer, consistent with Equals, so equal priorities hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return _priority;
        }
    }
}
