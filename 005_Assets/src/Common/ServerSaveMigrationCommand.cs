/*
 * Sends the save, with user-related fields removed and string fields escaped, through the web
 * client's DoMigration call, and reports completion through Done when the callback runs.
 */
using System;
using System.Collections.Generic;
using Match3Museum;

namespace Common
{
	public class ServerSaveMigrationCommand : ISaveMigrationCommand
	{
		private readonly IWebClient _webClient;

		public ServerSaveMigrationCommand(IWebClient webClient)
		{
			_webClient = webClient;
		}

		public event EventHandler<EventArgsGeneric<Dictionary<string, object>>> Done;

		public void Do(Dictionary<string, object> save)
		{
			var str = ProfileManager.EscapeStringFields(ProfileManager.RemoveUserRelatedFields(save));

			_webClient.DoMigration(str, (r) =>
			{
				if (r == null)
				{
					save = null;
				}

				// The callback passes on the original save, not the server's reply. A null reply
				// turns the payload into null.
				OnDone(new EventArgsGeneric<Dictionary<string, object>>(save));
			});
		}

		public bool IsMigrationNeeded(Dictionary<string, object> save)
		{
			return save != null;
		}

		protected virtual void OnDone(EventArgsGeneric<Dictionary<string, object>> e)
		{
			var handler = Done;
			if (handler != null) handler(this, e);
		}
	}
}
