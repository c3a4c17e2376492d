using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace Match3Museum.Tests
{
    public class CheckBaseTests
    {
        /// <summary>
        /// The smallest check: it holds a current state and compares it through CheckBase.
        /// </summary>
        private class StateCheck : CheckBase
        {
            private readonly Func<StateCheck, bool> _passed;

            public StateCheck(CheckData checkData, Func<StateCheck, bool> passed) : base(checkData)
            {
                _passed = passed;
            }

            public override bool Passed() => _passed(this);

            public override void Subscribe()
            {
            }

            public override void Unsubscribe()
            {
            }

            public bool With(double current) => PassedWith(current);

            public bool With(bool current) => PassedWith(current);

            public bool WithList(List<object> list) => PassedWithList(list);

            public void Change() => OnChanged();
        }

        private static bool Passes(string compare, object value, double current)
        {
            return new StateCheck(new CheckData { name = "level", compare = compare, value = value }, c => c.With(current)).Passed();
        }

        [Fact]
        public void PassedWithComparesTheCurrentStateWithTheValueByEachCompare()
        {
            var cases = new (string compare, double current, bool passes)[]
            {
                ("Equals", 5, true), ("Equals", 4, false),
                ("NotEquals", 4, true), ("NotEquals", 5, false),
                ("LessThan", 4, true), ("LessThan", 5, false),
                ("GreaterThan", 6, true), ("GreaterThan", 5, false),
                ("LessThanOrEquals", 5, true), ("LessThanOrEquals", 6, false),
                ("GreaterThanOrEquals", 5, true), ("GreaterThanOrEquals", 4, false),
                ("greaterthan", 6, true), ("", 5, true), (null, 4, false), ("Between", 5, false)
            };
            foreach (var c in cases)
            {
                Assert.True(c.passes == Passes(c.compare, 5L, c.current), $"{c.compare} with {c.current} against 5");
            }

            Assert.True(Passes("GreaterThan", 2.5, 3));
            Assert.True(Passes("LessThan", "10", 9));
            var flag = new CheckData { name = "is_halloween_event_active", compare = "Equals", value = true };
            Assert.True(new StateCheck(flag, c => c.With(true)).Passed());
            Assert.False(new StateCheck(flag, c => c.With(false)).Passed());
        }

        [Fact]
        public void AListValueNeedsEveryEntryOrWithSelectionAnyOneOfThem()
        {
            var finished = new List<object> { "quest_1", "quest_2" };
            var all = new StateCheck(new CheckData { name = "quest_completed", value = new List<object> { "quest_1", "quest_3" } }, c => c.WithList(finished));
            var any = new StateCheck(new CheckData { name = "quest_completed", value = new List<object> { "quest_1", "quest_3" }, selection = "any" }, c => c.WithList(finished));
            var single = new StateCheck(new CheckData { name = "quest_completed", value = "quest_2" }, c => c.WithList(finished));

            Assert.False(all.Passed());
            Assert.True(any.Passed());
            Assert.True(single.Passed());
        }

        [Fact]
        public void ChangedReachesTheListeners()
        {
            var check = new StateCheck(new CheckData { name = "level" }, c => true);
            var senders = new List<object>();
            check.Changed += (s, e) => senders.Add(s);

            check.Change();

            Assert.Same(check, senders.Single());
        }
    }
}
