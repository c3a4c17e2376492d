/*
 * Analytics collector with an Init call. It raises tracked events as a name plus a parameter
 * dictionary, and session state changes as a bool plus a dictionary.
 */
using System;
using System.Collections.Generic;

namespace Common {
	public interface IAnalyticsCollector {
		event EventHandler<EventArgsGeneric<string, Dictionary<string, object>>> InfinarioEventTracked;
		event EventHandler<EventArgsGeneric<bool, Dictionary<string, object>>> SessionStateChanged;

		void Init();
	}
}
