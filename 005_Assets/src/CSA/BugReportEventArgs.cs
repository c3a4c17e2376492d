using System;

namespace CSA {
	/// <summary>
	/// Raised when a bug report has been sent.
	/// </summary>
	public class BugReportEventArgs : EventArgs {
	}
}
