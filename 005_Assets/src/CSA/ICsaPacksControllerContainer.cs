/*
 * A disposable entry point for adding a bug report with a type, a reason, extra data and auto and
 * fatal flags; BugReportSent fires with its event args.
 */
using System;
using UnityEngine;

namespace CSA {
	public interface ICsaPacksControllerContainer : IDisposable {
		event EventHandler<BugReportEventArgs> BugReportSent;
		void AddBugReport(string type, string reason, string additionalData, bool auto, bool fatal);
	}
}
