using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Match3Museum.Tests
{
    public class CrashReportTests : IClassFixture<ServerFixture>
    {
        private readonly GameServer.Server _server;

        public CrashReportTests(ServerFixture fixture)
        {
            _server = fixture.Server;
        }

        [Fact]
        public void AnExceptionWritesAReportPackThatReachesTheServer()
        {
            var folder = Game.NewSaveFolder();
            Game.Start(folder);

            UnityEngine.Debug.LogException(new InvalidOperationException("museum on fire"));

            Assert.Contains(Directory.GetFiles(Path.Combine(folder, "csa"), "m", SearchOption.AllDirectories), m => File.ReadAllText(m).Contains("museum on fire"));
            Program.RunUntil(() => Report("museum on fire"), 300);
            Assert.True(Report("museum on fire"));
        }

        [Fact]
        public void AnUploadThatFailsStaysQueuedAndGoesOnTheNextTry()
        {
            Game.Start(Game.NewSaveFolder());
            _server.Stop();
            UnityEngine.Debug.LogException(new InvalidOperationException("first fire"));
            Program.RunUntil(() => false, 60);
            _server.Start();
            Assert.False(Report("first fire"));

            UnityEngine.Debug.LogException(new InvalidOperationException("second fire"));
            Program.RunUntil(() => Report("second fire"), 300);

            Assert.True(Report("first fire"));
            Assert.True(Report("second fire"));
        }

        private bool Report(string text)
        {
            lock (_server.Uploads)
            {
                return _server.Uploads.Any(u => u.Value.Contains(text));
            }
        }
    }
}
