using System;
using Common;
using GameServer;

namespace Match3Museum.Tests
{
    /// <summary>
    /// Starts the game's server stand-in for a test class and points the game at it.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            Server = new Server();
            Server.Start();
            Environment.SetEnvironmentVariable(WebClient.ServerUrlVariable, Server.Url);
        }

        public Server Server { get; }

        public void Dispose()
        {
            Server.Stop();
        }
    }
}
