/*
 * Startup step that requests the server time and completes when ServerTimeUpdated fires. The
 * DateTime carried in the event args is not used here.
 */
using System;
using Common;
using Zenject;

namespace Match3Museum
{
	public class LoadServerTimeCommand: Command
	{
		private readonly IServerTimeLoader _serverTimeLoader;

		[Inject]
		public LoadServerTimeCommand(IServerTimeLoader serverTimeLoader)
		{
			_serverTimeLoader = serverTimeLoader;
		}

		public override void Do()
		{
			// The subscription comes before the request, so an update raised during GetServerTime
			// still completes the command.
			_serverTimeLoader.ServerTimeUpdated += ServerTimeLoaderOnServerTimeUpdated;
			_serverTimeLoader.GetServerTime(null);
		}

		private void ServerTimeLoaderOnServerTimeUpdated(object sender, EventArgsGeneric<DateTime> e)
		{
			_serverTimeLoader.ServerTimeUpdated -= ServerTimeLoaderOnServerTimeUpdated;
			OnDone();
		}
	}
}
