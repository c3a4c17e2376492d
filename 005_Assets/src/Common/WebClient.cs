/*
 * Each public call queues a Request that pairs a running HTTP task with its callback. HandleTick,
 * on the game loop, passes finished answers to their callbacks and updates the shared error flag,
 * raising IsErrorStateChanged only when the flag flips. IsBusy stays true while any request is
 * queued, including finished ones still waiting for the next tick. The server address is fixed
 * once, at construction, and GetSessionToken also captures the first token it parses.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Common
{
    /// <summary>
    /// Talks HTTP to the game's server at the address the environment variable MATCH3_SERVER_URL
    /// gives, else at "server_url" of the server_config resource. Requests run in the background;
    /// each answer is handed to its callback on the game loop's state-independent tick.
    /// </summary>
    public class WebClient : IWebClient
    {
        public const string ServerUrlVariable = "MATCH3_SERVER_URL";
        private const string ConfigResource = "server_config";
        private const int TimeoutSeconds = 10;

        private readonly HttpClient _httpClient = new HttpClient();
        /// <summary>
        /// Requests whose callbacks have not run yet, in the order they were sent.
        /// </summary>
        private readonly List<Request> _requests = new List<Request>();

        public WebClient(IGameLoop gameLoop)
        {
            XsfUrl = ReadServerUrl();
            // An empty configured address becomes "/", which is not an absolute URI, so the
            // constructor throws.
            _httpClient.BaseAddress = new Uri(XsfUrl);
            // The timeout applies to each request; a timed-out request ends without a result and
            // reaches its callback as null.
            _httpClient.Timeout = TimeSpan.FromSeconds(TimeoutSeconds);
            gameLoop.TickStateIndependent += HandleTick;
        }

        public event EventHandler<EventArgsGeneric<bool>> IsErrorStateChanged;

        public bool IsBusy => _requests.Count > 0;

        public bool IsErrorState { get; private set; }

        public string SessionToken { get; private set; }

        public string XsfUrl { get; private set; }

        public void GetServerTime(Action<string> callback)
        {
            Send(HttpMethod.Get, "time", null, callback);
        }

        public void GetServerVariables(Action<string> callback)
        {
            Send(HttpMethod.Get, "variables", null, callback);
        }

        public void GetInGameEvents(Action<string> callback)
        {
            Send(HttpMethod.Get, "events", null, callback);
        }

        /// <summary>
        /// The first token the server gives becomes this client's SessionToken; later answers are
        /// only handed on, so their token can be compared with it.
        /// </summary>
        public void GetSessionToken(Action<string> callback)
        {
            Send(HttpMethod.Get, "session", null, answer =>
            {
                // Only the first non-empty token is kept; if an answer lacks answer.data_token,
                // the token stays empty and the next session answer is parsed again.
                if (string.IsNullOrEmpty(SessionToken))
                {
                    var answerNode = ParseUtils.Parse("answer", Json.Deserialize(answer) as Dictionary<string, object>, new Dictionary<string, object>());
                    SessionToken = ParseUtils.Parse("data_token", answerNode, string.Empty);
                }
                callback(answer);
            });
        }

        public void GetLeaderboardAsync(string uid, Action<string> callback)
        {
            // The uid is escaped so characters such as & or spaces cannot break the query; e.g. "a
            // b" becomes "a%20b".
            Send(HttpMethod.Get, "leaderboard?uid=" + Uri.EscapeDataString(uid), null, callback);
        }

        public void JoinLeaderboardAsync(string uid, string playerName, Action<string> callback)
        {
            Send(HttpMethod.Post, "leaderboard/join", Json.Serialize(new Dictionary<string, object> { { "uid", uid }, { "name", playerName } }), callback);
        }

        public void SetScoreInLeaderboardAsync(string uid, string playerName, int score, Action<string> callback)
        {
            Send(HttpMethod.Post, "leaderboard/score", Json.Serialize(new Dictionary<string, object> { { "uid", uid }, { "name", playerName }, { "score", score } }), callback);
        }

        public void DoMigration(string save, Action<string> callback)
        {
            // The save goes out unchanged as the body, labelled as JSON.
            Send(HttpMethod.Post, "migration", save, callback);
        }

        private static string ReadServerUrl()
        {
            var url = Environment.GetEnvironmentVariable(ServerUrlVariable);
            if (string.IsNullOrEmpty(url))
            {
                var config = Json.Deserialize(Resources.Load<TextAsset>(ConfigResource).text) as Dictionary<string, object>;
                url = ParseUtils.Parse("server_url", config, string.Empty);
            }
            // The paths are relative to the address, so it must end with a slash.
            return url.EndsWith("/") ? url : url + "/";
        }

        private void Send(HttpMethod method, string path, string body, Action<string> callback)
        {
            // The task starts at once; only the hand-over of its result waits for the tick.
            _requests.Add(new Request(SendAsync(method, path, body), callback));
        }

        /// <summary>
        /// Any failure, an error status included, faults the task, which the tick reads as a null
        /// answer.
        /// </summary>
        private async Task<string> SendAsync(HttpMethod method, string path, string body)
        {
            // The path is relative and resolved against BaseAddress, which is why the base must
            // end with a slash: without it, the base's last segment would be replaced by the path.
            using (var message = new HttpRequestMessage(method, path))
            {
                if (body != null)
                {
                    message.Content = new StringContent(body, Encoding.UTF8, "application/json");
                }
                // ConfigureAwait(false) lets the continuation run on a pool thread; nothing here
                // touches Unity objects, and the result is read later on the game loop's thread.
                using (var response = await _httpClient.SendAsync(message).ConfigureAwait(false))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                }
            }
        }

        private void HandleTick(object sender, EventArgs e)
        {
            // Callbacks may send new requests, so the finished ones are taken out first.
            var finished = _requests.FindAll(r => r.Answer.IsCompleted);
            foreach (var request in finished)
            {
                _requests.Remove(request);
                // Faulted and canceled tasks give null; Result is read only after RanToCompletion,
                // so their exception is not rethrown here.
                var answer = request.Answer.Status == TaskStatus.RanToCompletion ? request.Answer.Result : null;
                // The flag follows the latest finished request: one success after failures clears
                // it, and when several finish in one tick the last one decides, though each flip
                // raises the event.
                SetErrorState(answer == null);
                request.Callback(answer);
            }
        }

        private void SetErrorState(bool isErrorState)
        {
            // Setting the same state again raises nothing.
            if (IsErrorState == isErrorState)
            {
                return;
            }
            IsErrorState = isErrorState;
            var handler = IsErrorStateChanged;
            if (handler != null)
            {
                handler(this, new EventArgsGeneric<bool>(isErrorState));
            }
        }

        private class Request
        {
            public Request(Task<string> answer, Action<string> callback)
            {
                Answer = answer;
                Callback = callback;
            }

            public Task<string> Answer { get; private set; }

            public Action<string> Callback { get; private set; }
        }
    }
}
