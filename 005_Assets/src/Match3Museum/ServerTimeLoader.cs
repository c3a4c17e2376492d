/*
 * Keeps a server clock: GetServerTime asks the web client for the time, HandleAnswer stores the
 * server's instant together with the engine's real-time reading at arrival, and CurrentTime adds
 * the real seconds passed since then. An answer without a usable time only arms a retry.
 * HandleTick, hooked to the state-independent game loop tick, sends that retry once its delay has
 * passed, with the same callback. Each tick and each good answer also compares the day of week
 * with the last one reported, to raise DayOfWeekChanged.
 */
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
    /// <summary>
    /// Takes the time from the server's answer ("time", milliseconds since 1970 UTC) and runs it on
    /// with the engine's real time. A failed request is sent again after RetryDelaySeconds, so the
    /// start waits in LoadServerTimeCommand until the server answers.
    /// </summary>
    public class ServerTimeLoader : IServerTimeLoader
    {
        /// <summary>
        /// Seconds, compared against realtimeSinceStartupAsDouble.
        /// </summary>
        private const double RetryDelaySeconds = 5;
        private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        private readonly IWebClient _webClient;
        /// <summary>
        /// _serverTime and _receivedAt form a pair. Before the first answer _receivedAt is 0, so
        /// CurrentTime reads the epoch plus the seconds since startup.
        /// </summary>
        private DateTime _serverTime = UnixEpoch;
        private double _receivedAt;
        /// <summary>
        /// The last day reported through DayOfWeekChanged, or null before any report.
        /// </summary>
        private DayOfWeek? _dayOfWeek;
        private bool _isRetryPending;
        private double _retryAt;
        private Action<DateTime> _retryCallback;

        public ServerTimeLoader(IWebClient webClient, IGameLoop gameLoop)
        {
            _webClient = webClient;
            gameLoop.TickStateIndependent += HandleTick;
        }

        public event EventHandler<EventArgsGeneric<DateTime>> ServerTimeUpdated;
        public event EventHandler DayOfWeekChanged;

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// Example: an answer of 1000 ms received at real time 10.0, read at 70.5, gives 00:00:01
        /// plus 60.5 s, so 1970-01-01 00:01:01.5.
        /// </summary>
        public DateTime CurrentTime => _serverTime.AddSeconds(Time.realtimeSinceStartupAsDouble - _receivedAt);

        public DayOfWeek DayOfWeek => CurrentTime.DayOfWeek;

        public void GetServerTime(Action<DateTime> callback)
        {
            // The callback travels with the request so a retry can deliver it later.
            _webClient.GetServerTime(answer => HandleAnswer(answer, callback));
        }

        private void HandleAnswer(string answer, Action<DateTime> callback)
        {
            var milliseconds = ParseUtils.Parse("time", Json.Deserialize(answer) as Dictionary<string, object>, -1L);
            // Any negative value, including the -1 default, counts as a failure.
            if (milliseconds < 0)
            {
                _isRetryPending = true;
                _retryAt = Time.realtimeSinceStartupAsDouble + RetryDelaySeconds;
                // The callback is not called now; it is kept for the retry and replaces any
                // earlier kept one.
                _retryCallback = callback;
                return;
            }
            _serverTime = UnixEpoch.AddMilliseconds(milliseconds);
            // The real-time reading at arrival anchors CurrentTime.
            _receivedAt = Time.realtimeSinceStartupAsDouble;
            IsInitialized = true;

            var handler = ServerTimeUpdated;
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<DateTime>(_serverTime));
            }
            if (callback != null)
            {
                callback(_serverTime);
            }
            // Runs after the event and the callback, so their listeners already see the new time.
            CheckDayOfWeek();
        }

        private void HandleTick(object sender, EventArgs e)
        {
            if (_isRetryPending && Time.realtimeSinceStartupAsDouble >= _retryAt)
            {
                // Cleared before sending, so the ticks that pass until the answer do not send
                // again.
                _isRetryPending = false;
                GetServerTime(_retryCallback);
            }
            // Checking every tick catches midnight passing on the extrapolated clock.
            CheckDayOfWeek();
        }

        /// <summary>
        /// The first answer counts as a change too, from no day to the server's.
        /// </summary>
        private void CheckDayOfWeek()
        {
            if (!IsInitialized || _dayOfWeek == DayOfWeek)
            {
                return;
            }
            _dayOfWeek = DayOfWeek;
            var handler = DayOfWeekChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
