using System;
using Common;
using Zenject;

namespace Match3Museum
{
	/// <summary>
	/// Loads the server's events list; done once the config has been received.
	/// </summary>
	public class LoadCelebrationsConfigCommand: Command
	{
		private readonly ICelebrationsConfig _celebrationsConfig;

		[Inject]
		public LoadCelebrationsConfigCommand(ICelebrationsConfig celebrationsConfig)
		{
			_celebrationsConfig = celebrationsConfig;
		}

		public override void Do()
		{
			_celebrationsConfig.Loaded += HandleLoaded;
			_celebrationsConfig.Load();
		}

		private void HandleLoaded(object sender, EventArgs e)
		{
			_celebrationsConfig.Loaded -= HandleLoaded;
			OnDone();
		}
	}
}
