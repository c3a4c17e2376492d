/*
 * Wraps a string identifier with value equality: ==, Equals and GetHashCode all work from the
 * wrapped string, so two ScenarioId objects with the same text are equal although they are
 * distinct objects. ToString falls back to the type name when the id is null, and the implicit
 * conversion to string exposes the raw id.
 */
#region

using System;

#endregion

namespace Assets.scripts.Common.Scenarios.Global
{
    public class ScenarioId
    {
        private readonly string _id;

        public ScenarioId(string id)
        {
            _id = id;
        }

        public static bool operator ==(ScenarioId first, ScenarioId second)
        {
            if (ReferenceEquals(first, null) && ReferenceEquals(second, null))
            {
                return true;
            }
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            {
                return false;
            }
            return first._id == second._id;
        }

        public static bool operator !=(ScenarioId first, ScenarioId second)
        {
            return !(first == second);
        }

        protected bool Equals(ScenarioId other)
        {
            return string.Equals(_id, other._id);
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
            if (obj.GetType() != GetType())
            {
                return false;
            }
            return Equals((ScenarioId) obj);
        }

        public override int GetHashCode()
        {
            // A null id hashes to 0, matching Equals, which treats two null ids as equal.
            return _id == null ? 0 : _id.GetHashCode();
        }

        public override string ToString()
        {
            return _id == null ? base.ToString() : _id;
        }

        /// <summary>
        /// Unlike ToString, returns the raw id, which may be null.
        /// </summary>
        public static implicit operator string(ScenarioId scenarioId)
        {
            return scenarioId._id;
        }
    }
}
