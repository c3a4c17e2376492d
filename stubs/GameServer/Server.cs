// Stand-in for the game's server (not rebuilt): a small HTTP server on 127.0.0.1, on a free port,
// answering the calls of the game's web client: the time from its own clock, the variables and
// the events from the JSON files of data/ (copied next to the build as GameServer/), leaderboards
// kept in memory, one session token, and the files uploaded to it (kept in Uploads).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        private readonly string _dataFolder = Path.Combine(AppContext.BaseDirectory, "GameServer");
        private readonly string _sessionToken = Guid.NewGuid().ToString("N");
        private readonly Dictionary<string, Leaderboard> _leaderboards = new Dictionary<string, Leaderboard>();
        private HttpListener _listener;
        private Task _listening;

        /// <summary>The address to give the game, ending with a slash; set by Start.</summary>
        public string Url { get; private set; }

        /// <summary>The files uploaded (multipart form posts to /upload): their names and contents.</summary>
        public List<KeyValuePair<string, string>> Uploads { get; } = new List<KeyValuePair<string, string>>();

        /// <summary>How far the server's clock runs ahead of the real one (the host and tests move it).</summary>
        public TimeSpan ClockOffset { get; set; }

        /// <summary>The league (level) every leaderboard answers with (tests move it).</summary>
        public int League { get; set; }

        /// <summary>Starts listening; started again after Stop, it listens at the same address.</summary>
        public void Start()
        {
            if (Url != null)
            {
                Listen(Url);
                return;
            }
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            Listen(Url);
        }

        private void Listen(string url)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(url);
            _listener.Start();
            _listening = Task.Run(Listen);
        }

        public void Stop()
        {
            _listener.Close();
            _listening.Wait();
        }

        private async Task Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                try
                {
                    Respond(context);
                }
                catch (Exception e) when (e is HttpListenerException || e is IOException)
                {
                    // The caller went away before its answer was written.
                }
            }
        }

        private void Respond(HttpListenerContext context)
        {
            string body;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                body = reader.ReadToEnd();
            }
            string answer;
            int status;
            try
            {
                answer = Answer(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath, context.Request.QueryString, body);
                status = answer == null ? 404 : 200;
            }
            catch (Exception)
            {
                answer = null;
                status = 500;
            }
            byte[] bytes = Encoding.UTF8.GetBytes(answer ?? "");
            context.Response.StatusCode = status;
            context.Response.ContentType = "application/json";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private string Answer(string request, NameValueCollection query, string body)
        {
            switch (request)
            {
                case "GET /time":
                    return Json(new Dictionary<string, object> { ["time"] = (DateTimeOffset.UtcNow + ClockOffset).ToUnixTimeMilliseconds() });
                case "GET /variables":
                    return File.ReadAllText(Path.Combine(_dataFolder, "variables.json"));
                case "GET /events":
                    return File.ReadAllText(Path.Combine(_dataFolder, "events.json"));
                case "GET /session":
                    return Json(new Dictionary<string, object> { ["answer"] = new Dictionary<string, object> { ["data_token"] = _sessionToken } });
                case "GET /leaderboard":
                    return GetLeaderboard(query["uid"] ?? "");
                case "POST /leaderboard/join":
                    return SetScore(body, false);
                case "POST /leaderboard/score":
                    return SetScore(body, true);
                case "POST /upload":
                    return Upload(body);
                case "POST /migration":
                    return Json(new Dictionary<string, object> { ["rc"] = 0 });
                default:
                    return null;
            }
        }

        // Joining adds the name with no score; a score never goes down. The name last joined or
        // scored on a board is the player its table is shown to.
        private string SetScore(string body, bool withScore)
        {
            using (JsonDocument document = JsonDocument.Parse(body))
            {
                JsonElement root = document.RootElement;
                string uid = root.GetProperty("uid").GetString();
                string name = root.GetProperty("name").GetString();
                int score = withScore ? root.GetProperty("score").GetInt32() : 0;
                lock (_leaderboards)
                {
                    Leaderboard board = GetBoard(uid);
                    board.Scores[name] = Math.Max(score, board.Scores.TryGetValue(name, out int old) ? old : 0);
                    board.Player = name;
                }
            }
            return Json(new Dictionary<string, object> { ["rc"] = 0 });
        }

        private string Upload(string body)
        {
            Match file = Regex.Match(body, "filename=\"([^\"]*)\"\r\n\r\n(.*)\r\n--[0-9a-f]+--\r\n$", RegexOptions.Singleline);
            if (!file.Success)
            {
                return Json(new Dictionary<string, object> { ["rc"] = 1 });
            }
            lock (Uploads)
            {
                Uploads.Add(new KeyValuePair<string, string>(file.Groups[1].Value, file.Groups[2].Value));
            }
            return Json(new Dictionary<string, object> { ["rc"] = 0 });
        }

        private string GetLeaderboard(string uid)
        {
            lock (_leaderboards)
            {
                Leaderboard board = GetBoard(uid);
                List<KeyValuePair<string, int>> rows = board.Scores.OrderByDescending(p => p.Value).ToList();
                int position = Math.Max(0, rows.FindIndex(p => p.Key == board.Player));
                DateTime now = DateTime.UtcNow;
                DateTime nextMonday = now.Date.AddDays(((int)DayOfWeek.Monday - (int)now.DayOfWeek + 6) % 7 + 1);
                return Json(new Dictionary<string, object>
                {
                    ["rc"] = 0,
                    [uid] = new Dictionary<string, object>
                    {
                        ["name"] = uid,
                        ["level"] = League,
                        ["players_names"] = rows.Select(p => p.Key).ToList(),
                        ["players_scores"] = rows.Select(p => p.Value).ToList(),
                        ["position"] = position,
                        ["prev_group_pos"] = position,
                        ["score"] = rows.Count > 0 ? rows[position].Value : 0,
                        ["with_bots"] = false,
                        ["next_recount_sec"] = (int)(nextMonday - now).TotalSeconds
                    }
                });
            }
        }

        private Leaderboard GetBoard(string uid)
        {
            if (!_leaderboards.TryGetValue(uid, out Leaderboard board))
            {
                board = _leaderboards[uid] = new Leaderboard();
            }
            return board;
        }

        private static string Json(Dictionary<string, object> value) => JsonSerializer.Serialize(value);

        private class Leaderboard
        {
            public readonly Dictionary<string, int> Scores = new Dictionary<string, int>();
            public string Player;
        }
    }
}
