/*
 * Checks that a timer's end is judged by the server's clock. It starts a timer, saves, then moves
 * the shared server fixture's clock two hours ahead and reloads the same save folder. It expects
 * the timer to report that it stopped with TimeIsUp during that next boot.
 */
using System;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using Xunit;

namespace Match3Museum.Tests
{
    public class TimerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _server;

        public TimerTests(ServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void AnEventTimerRunsOnTheServersClockAndStopsOnTheNextStartOnceItsEndPassedWhileTheGameWasClosed()
        {
            var folder = Game.NewSaveFolder();
            var tag = new Tag("test_event");
            var context = Game.Load(folder);
            // The timer is registered before booting, as it is again after the reload, so it
            // exists when the game boots.
            context.Container.Resolve<IComplexTimersStorage>().RegisterTimer(tag);
            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));
            var timer = context.Container.Resolve<IComplexTimersStorage>().GetTimer(tag);
            timer.Start(3600);
            context.Container.Resolve<ISaveManager>().Save(false, false);
            // The condition never holds, so this only lets the game run up to its limit of 10.
            Program.RunUntil(() => false, 10);
            Assert.False(timer.WasAlreadyStoppedBefore);
            Assert.InRange(timer.TimeLeft, 3500, 3600);

            // Two hours ahead goes past the 3600 given to Start. The finally block resets the
            // offset because every test in the class shares the fixture.
            _server.Server.ClockOffset = TimeSpan.FromHours(2);
            try
            {
                context = Game.Load(folder);
                var timers = context.Container.Resolve<IComplexTimersStorage>();
                timers.RegisterTimer(tag);
                var reason = ComplexTimerCompletionReasons.Unknown;
                // Subscribed before booting because the stop is expected during boot. The reason
                // starts as Unknown, so a missing event fails the assertion.
                timers.GetTimer(tag).Stopped += (s, e) => reason = e.SomeObject;
                Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

                Assert.Equal(ComplexTimerCompletionReasons.TimeIsUp, reason);
            }
            finally
            {
                _server.Server.ClockOffset = TimeSpan.Zero;
            }
        }
    }
}
