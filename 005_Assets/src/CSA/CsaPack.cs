/*
 * Creating a pack creates its directory and stamps its creation time. StartLogging opens a
 * multi-file writer in that directory, and each split of that writer runs CleanUp. Bug reports,
 * ids and replays collect while the pack is open. SetAsClosedForWriting stops the writer and
 * writes the meta file as JSON. WriteLine, Write and SplitFile need StartLogging first, because
 * after StopLogging the writer is null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common;

namespace CSA
{
    /// <summary>
    /// One report's folder: the log files, the replays and the meta file with the bug reports, the
    /// ids and the server name, written when the pack is closed for writing.
    /// </summary>
    public class CsaPack : ICsaPack
    {
        private readonly IMultiFileWriterFactory _writerFactory;
        private readonly Func<string, string> _messageWrapper;
        private readonly List<ICleanUpRule> _cleanUpRules;
        private readonly List<string> _bugReports = new List<string>();
        private IMultiFileWriter _writer;

        public CsaPack(string directory, IMultiFileWriterFactory writerFactory, Func<string, string> messageWrapper, List<ICleanUpRule> cleanUpRules)
        {
            CurDirectory = directory;
            _writerFactory = writerFactory;
            _messageWrapper = messageWrapper;
            _cleanUpRules = cleanUpRules;
            // Kept as UTC ticks and written to the meta file as "created".
            CreationTime = DateTime.UtcNow.Ticks;
            Directory.CreateDirectory(directory);
        }

        public bool IsContainBugReports => _bugReports.Count > 0;
        /// <summary>
        /// Reports are joined one per line; the result is empty when none were added.
        /// </summary>
        public string FullBugReport => string.Join(Environment.NewLine, _bugReports);
        public bool IsSent { get; set; }
        public bool IsAutoReport { get; private set; }
        public List<string> GameIds { get; } = new List<string>();
        public List<string> ConnectionIds { get; } = new List<string>();
        public string GameServerName { get; private set; }
        public string CurDirectory { get; }
        public string CurLogFilePath => _writer != null ? _writer.CurrentFilePath : null;
        public bool IsClosedForWriting { get; private set; }
        public bool IsLoggingEnabled => _writer != null;
        public long CreationTime { get; }
        /// <summary>
        /// Counts the files in the directory whose names start with the log prefix, including the
        /// one that is open.
        /// </summary>
        public int LogsCount => Directory.GetFiles(CurDirectory, CsaConst.LOG_FILE_NAME_PREFIX + "*").Length;

        public void StartLogging(string gameServerName, string existingFilePath)
        {
            GameServerName = gameServerName;
            _writer = _writerFactory.BuildMultiFileWriter(CurDirectory, existingFilePath);
            // Each split runs CleanUp, so the pack is trimmed as new log files appear.
            _writer.SplitEvent += CleanUp;
        }

        public void StopLogging()
        {
            if (_writer != null)
            {
                _writer.Dispose();
                _writer = null;
            }
        }

        public void CleanUp()
        {
            // The open log is left out so no rule can delete it, and with no writer every file is
            // a candidate. The list is updated as files are deleted, so later rules see only what
            // is left.
            var files = Directory.GetFiles(CurDirectory).Where(f => f != CurLogFilePath).ToList();
            foreach (var rule in _cleanUpRules)
            {
                foreach (var file in rule.GetFilesToRemove(files))
                {
                    File.Delete(file);
                    files.Remove(file);
                }
            }
        }

        public void AddBugReport(string bugReport, bool auto)
        {
            // Each report goes through the message wrapper before it is stored.
            _bugReports.Add(_messageWrapper(bugReport));
            // The last call wins: the flag shows only the most recent report.
            IsAutoReport = auto;
        }

        public void SetAsClosedForWriting()
        {
            // Stopping first closes the log file before the meta file is written.
            StopLogging();
            IsClosedForWriting = true;
            // The meta file holds the joined reports, the auto flag, both id lists, the server
            // name and the creation ticks.
            File.WriteAllText(Path.Combine(CurDirectory, CsaConst.META_FILE_NAME), MiniJSON.jsonEncode(new Dictionary<string, object>
            {
                { "bug_report", FullBugReport },
                { "auto", IsAutoReport },
                { "game_ids", GameIds },
                { "connection_ids", ConnectionIds },
                { "server", GameServerName },
                { "created", CreationTime }
            }));
        }

        public void RecordReplay(Replay r)
        {
            // The file name is prefix, replay name and extension, so a replay with the same name
            // overwrites the earlier file.
            File.WriteAllText(Path.Combine(CurDirectory, CsaConst.REPLAY_FILE_NAME_PREFIX + r.Name + CsaConst.REPLAY_FILE_EXTENSION), r.ReplayContent);
        }

        public void AddUserId(string userId)
        {
            GameIds.Add(userId);
        }

        public void AddConnectionId(string gameId)
        {
            ConnectionIds.Add(gameId);
        }

        public void SplitFile()
        {
            _writer.SplitFile();
        }

        public void WriteLine(string message)
        {
            _writer.WriteLine(message);
        }

        public void Write(string message)
        {
            _writer.Write(message);
        }

        /// <summary>
        /// Dispose only stops logging; the files and the meta file stay on disk.
        /// </summary>
        public void Dispose()
        {
            StopLogging();
        }
    }
}
