/*
 * Exposes only one event, which carries a string when a bad token is received.
 */
using Common;
using System;

namespace Assets.scripts._api.Web {
	public interface ISessionTokenManager {
		event EventHandler<EventArgsGeneric<string>> OnBadTokenRecieved;
	}
}
