/*
 * The constructor builds the writer and pack factories with a timestamping message wrapper and
 * four clean-up rules. It then opens the first pack under the persistent data folder and hooks
 * Unity's log. Every logged message is written to the open pack, and an exception also becomes an
 * automatic bug report. AddBugReport closes the current pack and opens a fresh one at once, so
 * logging never runs without a pack. It then sends the closed pack and raises BugReportSent when
 * the send succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common;
using UnityEngine;

namespace CSA
{
    /// <summary>
    /// Keeps the open pack, which logs what the game logs; a bug report (an exception logged is
    /// one) closes it, hands it to the sender and opens the next one.
    /// </summary>
    public class CsaPacksControllerContainer : ICsaPacksControllerContainer
    {
        private readonly ICoroutine _coroutine;
        private readonly ICsaPackSender _sender;
        private readonly IWebClient _webClient;
        private readonly ICsaPackFactory _factory;
        private readonly string _directory = Path.Combine(Application.persistentDataPath, "csa");
        private ICsaPack _pack;

        public event EventHandler<BugReportEventArgs> BugReportSent;

        public CsaPacksControllerContainer(ICoroutine coroutine, ICsaPackSender sender, IWebClient webClient)
        {
            _coroutine = coroutine;
            _sender = sender;
            _webClient = webClient;
            // Used for both log lines and bug report text, so each gets a date-time prefix.
            Func<string, string> messageWrapper = m => DateUtils.GetDateTimeString() + " " + m;
            var writerFactory = new CsaPackMultiFileWriterFactory(messageWrapper, n => n, CsaConst.MAX_LOG_FILE_SIZE, CsaConst.LOG_FILE_NAME_PREFIX);
            // CsaPack.CleanUp runs these rules in this order: log count, replay count, total size,
            // then write time.
            _factory = new CsaPackFactory(writerFactory, messageWrapper, new List<ICleanUpRule>
            {
                new MaxFilesCountCleanUpRule(CsaConst.LOG_FILE_NAME_PREFIX, CsaConst.MAX_LOGS_COUNT),
                new MaxFilesCountCleanUpRule(CsaConst.REPLAY_FILE_NAME_PREFIX, CsaConst.MAX_REPLAYS_COUNT),
                new MaxSizeCleanUpRule(CsaConst.MAX_PACK_SIZE),
                new FileWriteTimeCleanUpRule(CsaConst.MAX_WRITE_TIME_DIFF)
            });
            OpenPack();
            Application.logMessageReceived += HandleLog;
        }

        public void AddBugReport(string type, string reason, string additionalData, bool auto, bool fatal)
        {
            // The local copy keeps the closed pack for the callback, because OpenPack replaces
            // _pack.
            var pack = _pack;
            pack.AddBugReport(type + ": " + reason + Environment.NewLine + additionalData, auto);
            pack.SetAsClosedForWriting();
            OpenPack();
            // pack.CleanUp runs as the pre-send step to trim files, and the callback records the
            // result on the pack.
            _sender.Send(_coroutine, pack, pack.CleanUp, sent =>
            {
                pack.IsSent = sent;
                if (sent)
                {
                    BugReportSent?.Invoke(this, new BugReportEventArgs());
                }
            });
        }

        public void Dispose()
        {
            Application.logMessageReceived -= HandleLog;
            _pack.Dispose();
        }

        private void OpenPack()
        {
            // Each pack gets a new directory, built from "pack", that is not yet taken.
            _pack = _factory.BuildCsaPack(FileUtils.GetUnoccupiedDirectoryPath(_directory, "pack"));
            _pack.StartLogging(_webClient.XsfUrl, null);
        }

        private void HandleLog(string condition, string stackTrace, LogType type)
        {
            // Written before the exception check, so the exception line lands in the pack that is
            // then closed and sent.
            _pack.WriteLine(type + " " + condition);
            if (type == LogType.Exception)
            {
                AddBugReport(CsaBugReportTypes.Exception.ToString(), condition, stackTrace, true, false);
            }
        }
    }
}
