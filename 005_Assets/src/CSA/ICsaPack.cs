/*
 * A pack that gathers log text, bug reports, replays, user ids and connection ids in a directory.
 * Logging starts with a server name and an existing file path, and stops with StopLogging. The
 * pack also tracks whether it has been sent and whether it is closed for writing, and CleanUp and
 * Dispose release it.
 */
using System;
using System.Collections.Generic;

namespace CSA {
	public interface ICsaPack : IDisposable {
		#region Properties

		bool IsContainBugReports { get; }
		string FullBugReport { get; }

		/// <summary>
		/// IsSent is the only property in the pack that has a setter.
		/// </summary>
		bool IsSent { get; set; }
		bool IsAutoReport { get; }
		List<string> GameIds { get; }
        List<string> ConnectionIds { get; }

        string GameServerName { get; }

        string CurDirectory { get; }
        string CurLogFilePath { get; }
		bool IsClosedForWriting { get; }

		bool IsLoggingEnabled { get; }
		long CreationTime { get; }
		int LogsCount { get; }
		#endregion

		void StartLogging(string gameServerName, string existingFilePath);
		void StopLogging();
		void CleanUp();
		void AddBugReport(string bugReport, bool auto);
		void SetAsClosedForWriting();
		void RecordReplay(Replay r);

		void AddUserId(string userId);
		void AddConnectionId(string gameId);

		/// <summary>
		/// SplitFile, WriteLine and Write match the calls on IMultiFileWriter.
		/// </summary>
		void SplitFile();
		void WriteLine(string message);
		void Write(string message);
	}
}
