using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fungus;

namespace Match3Museum
{
    /// <summary>
    /// A condition built from CheckData. Derived checks say in Passed how the current state holds
    /// against the configured value, usually through PassedWith, and raise Changed through OnChanged
    /// when that state may have changed while subscribed.
    /// </summary>
    public abstract class CheckBase
    {
        protected readonly CheckData _data;

        public event System.EventHandler Changed;

        protected CheckBase(CheckData checkData)
        {
            _data = checkData;
        }

        public abstract bool Passed();

        public abstract void Subscribe();

        public abstract void Unsubscribe();

        protected void OnChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Compares current against the value as "current compare value", e.g. 5 with GreaterThan and
        /// value 3 passes. An unknown compare never passes.
        /// </summary>
        protected bool PassedWith(double current)
        {
            return PassedWithComparison(current.CompareTo(CheckData.CastToDouble(_data.value)));
        }

        /// <summary>
        /// For states that are no number: takes the sign of comparing the current state with the
        /// value, below zero when the state is less.
        /// </summary>
        protected bool PassedWithComparison(int comparison)
        {
            switch (GetCompareOperator())
            {
                case CompareOperator.Equals:
                    return comparison == 0;
                case CompareOperator.NotEquals:
                    return comparison != 0;
                case CompareOperator.LessThan:
                    return comparison < 0;
                case CompareOperator.GreaterThan:
                    return comparison > 0;
                case CompareOperator.LessThanOrEquals:
                    return comparison <= 0;
                case CompareOperator.GreaterThanOrEquals:
                    return comparison >= 0;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True counts as 1 and false as 0 on both sides, so value true with Equals passes on true.
        /// </summary>
        protected bool PassedWith(bool current)
        {
            return PassedWith(current ? 1d : 0d);
        }

        /// <summary>
        /// The value names entries (a list, or one entry); passes when every entry, or with selection
        /// "any" at least one, is in the list. Entries are matched by their text.
        /// </summary>
        protected bool PassedWithList(List<object> list)
        {
            var texts = new HashSet<string>(list.Select(ToText));
            return PassedWithCondition(o => texts.Contains(ToText(o)));
        }

        /// <summary>
        /// Passes when the condition holds for every entry of the value, or with selection "any" for
        /// at least one.
        /// </summary>
        protected bool PassedWithCondition(Func<object, bool> condition)
        {
            var entries = GetValueEntries();
            return string.Equals(_data.selection, "any", StringComparison.OrdinalIgnoreCase)
                ? entries.Any(condition)
                : entries.All(condition);
        }

        private CompareOperator? GetCompareOperator()
        {
            if (string.IsNullOrEmpty(_data.compare))
            {
                return CompareOperator.Equals;
            }
            CompareOperator compareOperator;
            if (Enum.TryParse(_data.compare, true, out compareOperator) && Enum.IsDefined(typeof(CompareOperator), compareOperator))
            {
                return compareOperator;
            }
            return null;
        }

        private List<object> GetValueEntries()
        {
            var items = _data.value as IEnumerable;
            if (items == null || _data.value is string)
            {
                return new List<object> { _data.value };
            }
            return items.Cast<object>().ToList();
        }

        private static string ToText(object value)
        {
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
