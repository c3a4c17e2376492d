/*
 * Condition data parsed from name/value pairs: a duration, a discount, and lists of integer
 * triggers keyed by name. Each trigger name collects every value given for it, while lookups read
 * only the first.
 */
using Assets.scripts.Common;
using System.Collections.Generic;
using Common;

namespace Match3Museum
{
    public class PlayerHistoryCondition : IDataSerializable
    {

        private Dictionary<string, List<int>> _triggers = new Dictionary<string, List<int>>();
        public float Duration { get; set; }

        public int Discount { get; set; }

        public PlayerHistoryCondition()
        {

        }

        public void Initialize()
        {
        }

        public Dictionary<string, object> Serialize()
        {
            // Writes nothing back; only the DeSerialize overloads fill state.
            return new Dictionary<string, object>();
        }

        public void DeSerialize(Dictionary<string, object> dic)
        {
            // Reads only duration from a flat dictionary, defaulting to 0; discount and triggers
            // stay untouched.
            Duration = ParseUtils.Parse<float>("duration", dic, 0f);
        }

        public void DeSerialize(List<Dictionary<string, object>> conditions)
        {
            foreach (var item in conditions)
            {
                var name = ParseUtils.Parse("name", item, string.Empty);
                // Values parse as int, so a duration set by this overload is always a whole
                // number.
                int value = ParseUtils.Parse("value", item, 0);

                if (name == "duration")
                {
                    Duration = value;
                }

                if (name == "discount")
                {
                    Discount = value;
                }

                // The checks are independent: a name containing both after_ and before_ is added
                // twice, and a repeated duration or discount keeps the last value.
                if (name.Contains("after_"))
                {
                    AddTrigger(name, value);
                }

                if (name.Contains("before_"))
                {
                    AddTrigger(name, value);
                }
            }
        }

        public bool CheckTrigger( string name, int value )
        {
            // Compares only the first stored value; an absent name reads as 0, so
            // CheckTrigger(name, 0) is true for unknown names.
            return GetTrigger( name ) == value;
        }

        public void AddTrigger( string name, int value )
        {
            if( !_triggers.ContainsKey( name ) )
            {
                _triggers.Add( name, new List<int> { value } );
            }
            else
            {
                _triggers[ name ].Add( value );
            }
        }

        /// <summary>Получает триггер.</summary>
        /// <param name="name">Имя.</param>
        public float GetTrigger( string name )
        {
            // With after_level entries 5 then 7 this returns 5; a missing or empty list gives 0.
            return _triggers.ContainsKey( name ) == false || _triggers[ name ].Count <= 0 ? 0 : _triggers[ name ][ 0 ];
        }

        public List<int> GetTriggers( string name )
        {
            // Returns the stored list itself, so caller changes affect later lookups; null when
            // the name is absent.
            return _triggers.ContainsKey( name ) == false? null : _triggers[ name ];
        }

        public bool HasTrigger( string name )
        {
            return _triggers.ContainsKey( name );
        }
    }
}
