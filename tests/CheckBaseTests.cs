/*
 * Builds launch-count conditions over a tag whose counter was raised a known number of times, and
 * checks how they judge and report that count. Each test starts a game on a fresh save folder and
 * resolves the items counter and pool manager from its container. It then creates
 * LaunchesCountCondition instances from a CheckData that holds name, compare and value.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._impl.CelebrationsManager;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class CheckBaseTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void PassedWithComparesTheCurrentStateWithTheValueByEachCompare()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var tag = new Tag("halloween");
            var counter = container.Resolve<IItemsCounter>();
            // Five distinct launch ids are counted, so every case below compares a current state
            // of 5.
            for (var i = 0; i < 5; i++)
            {
                counter.Inc(tag, "launch_" + i);
            }
            var pool = container.Resolve<IPoolManager>();
            // Each case reads as "5 compare value": LessThan 6 passes because 5 < 6, and LessThan
            // 5 fails. The lowercase name with 4.5 is expected to pass, the empty compare with the
            // string "5" to pass, and the unknown Between to fail.
            var cases = new List<(string compare, object value, bool passes)>
            {
                ("Equals", 5L, true), ("Equals", 4L, false),
                ("NotEquals", 4L, true), ("NotEquals", 5L, false),
                ("LessThan", 6L, true), ("LessThan", 5L, false),
                ("GreaterThan", 4L, true), ("GreaterThan", 5L, false),
                ("LessThanOrEquals", 5L, true), ("LessThanOrEquals", 4L, false),
                ("GreaterThanOrEquals", 5L, true), ("GreaterThanOrEquals", 6L, false),
                ("greaterthan", 4.5, true), ("", "5", true), ("Between", 5L, false)
            };

            foreach (var c in cases)
            {
                var check = pool.Create<LaunchesCountCondition>(new CheckData { name = "launches_count", compare = c.compare, value = c.value }, tag);
                Assert.True(c.passes == check.Passed(), $"5 {c.compare} {c.value}");
            }
        }

        [Fact]
        public void ChangedFollowsTheStateOnlyWhileSubscribed()
        {
            var container = Game.Start(Game.NewSaveFolder()).Container;
            var tag = new Tag("valentine");
            var counter = container.Resolve<IItemsCounter>();
            var check = container.Resolve<IPoolManager>().Create<LaunchesCountCondition>(new CheckData { name = "launches_count", compare = "GreaterThan", value = 0L }, tag);
            var changes = 0;
            check.Changed += (s, e) => changes++;

            check.Subscribe();
            counter.Inc(tag, "first");
            // After Unsubscribe the second Inc must not raise Changed, so the count stays at one,
            // while Passed still sees the current count of 2 > 0.
            check.Unsubscribe();
            counter.Inc(tag, "second");

            Assert.Equal(1, changes);
            Assert.True(check.Passed());
        }
    }
}
