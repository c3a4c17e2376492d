using System;
using Common;
using GameServer;
using Xunit;
using Object = UnityEngine.Object;

namespace Match3Museum.Tests
{
    public class ServerTests : IClassFixture<ServerFixture>
    {
        private readonly ServerFixture _fixture;

        public ServerTests(ServerFixture fixture)
        {
            _fixture = fixture;
        }

        [Fact]
        public void TheServerTimeAndVariablesLoadDuringTheStart()
        {
            var context = Game.Load(Game.NewSaveFolder());
            IDataRepository variables = null;
            // Subscribe before booting, because the variables arrive during RunUntilBooted.
            context.Container.Resolve<IServerVariablesLoader>().VariablesLoaded += (s, e) => variables = e.SomeObject;
            var started = DateTime.UtcNow;

            Assert.True(Program.RunUntilBooted(context, Program.FrameLimit));

            var timeLoader = context.Container.Resolve<IServerTimeLoader>();
            Assert.True(timeLoader.IsInitialized);
            // Allows 5 seconds either side of the span in which the test ran.
            Assert.InRange(timeLoader.CurrentTime, started.AddSeconds(-5), DateTime.UtcNow.AddSeconds(5));
            // The default 0 is returned when the key is absent, so 0 here would mean the variables
            // never loaded.
            Assert.Equal(14, variables.Get("notification_time_in_days_between_two_timed_offers", 0));
        }

        [Fact]
        public void WhenTheServerStopsACallFailsAndTheUIRootShowsTheConnectionLostState()
        {
            // A server of its own, so stopping it leaves the fixture's shared server running for
            // the other tests.
            var server = new Server();
            server.Start();
            Environment.SetEnvironmentVariable(WebClient.ServerUrlVariable, server.Url);
            try
            {
                var webClient = Game.Start(Game.NewSaveFolder()).Container.Resolve<IWebClient>();
                var connectionLost = Object.FindObjectOfType<UIRoot>().transform.Find("_connectionLost").gameObject;
                Assert.False(connectionLost.activeSelf);
                server.Stop();
                // "none" differs from the null the callback is expected to pass on failure, so the
                // wait below ends on any answer.
                var answer = "none";

                webClient.GetInGameEvents(a => answer = a);
                Program.RunUntil(() => answer != "none", Program.FrameLimit);

                Assert.Null(answer);
                Assert.True(webClient.IsErrorState);
                Assert.True(connectionLost.activeSelf);
            }
            finally
            {
                // The variable is process-wide, so it must point back at the fixture's server even
                // when an assert fails.
                Environment.SetEnvironmentVariable(WebClient.ServerUrlVariable, _fixture.Server.Url);
            }
        }
    }
}
