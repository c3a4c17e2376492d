/*
 * Sends a pack on a coroutine, runs an action before sending, and reports a bool on completion.
 */
using Common;
using System;

namespace CSA {
	public interface ICsaPackSender {
		void Send(ICoroutine coroutine, ICsaPack pack, Action preSendAction, Action<bool> onCompleteAction);
	}
}
