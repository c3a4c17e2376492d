/*
 * Tracks one leaderboard for the player: it keeps the best score seen, sends join, score and fetch
 * requests through the injected web client, and updates its state when each reply arrives. A
 * counter of open requests drives the in-progress flag and its event, while Changed is raised
 * after every state change. A failed or rejected reply clears the loaded data and marks the player
 * as not joined. Only the score, join flag, name and id are saved to a repository; the fetched
 * leaderboard data is not.
 */
using System;
using System.Collections.Generic;
using Common;
using Match3Museum;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;
using Object = System.Object;

namespace Assets.scripts.Common.Leaderboards
{
    public class LeaderboardController : ILeaderboardController, ISerializableToRepository
    {
        /// <summary>
        /// Web client that every request goes through; each call passes a callback that decrements
        /// the request counter when it runs.
        /// </summary>
        private readonly IWebClient _webClient;

        private LeaderboardData _leaderboardData;

        /// <summary>
        /// Best score known locally, kept even while not joined so it can be sent when the player
        /// joins.
        /// </summary>
        private int _maxScore;

        private string _playerName;
        private bool _isJoined;

        /// <summary>
        /// Number of web requests sent whose callback has not run yet.
        /// </summary>
        private int _requestsInProgress;

        /// <summary>
        /// Raises UpdateInProgressStateChanged on every real change of the count, so both 1 to 2
        /// and 0 to 1 notify listeners, but assigning the same value does not.
        /// </summary>
        private int RequestsInProgress
        {
            set
            {
                if (_requestsInProgress != value)
                {
                    _requestsInProgress = value;
                    OnUpdateInProgressStateChanged();
                }
            }
            get
            {
                return _requestsInProgress;
            }
        }

        public string Uid { get; private set; }

        public LeaderboardController()
        {
            
        }

        public LeaderboardController(string uid, IWebClient webClient)
        {
            Uid = uid;
            _webClient = webClient;
        }

        public LeaderboardData GetLeaderboardData()
        {
            return _leaderboardData;
        }

        public bool IsJoined
        {
            get
            {
                return _isJoined;
            }
        }

        public bool IsUpdateInProgress
        {
            get
            {
                return _requestsInProgress > 0;
            }
        }

        /// <summary>
        /// An empty or null name leaves the player unjoined and only raises Changed. A valid name
        /// starts three requests in order (join, score, fetch), so the counter reaches 3. The
        /// result is true only when already joined.
        /// </summary>
        public bool Join(string playerName)
        {
            if (_isJoined)
            {
                return true;
            }
            
            _playerName = playerName;

            if (!string.IsNullOrEmpty(_playerName))
            {
                _isJoined = true;
                JoinLeaderboardAsync();
                // Passing true sends the stored best score even if the local data would not count
                // it as an improvement.
                SetPlayerScore(_maxScore, true);
                UpdateLeaderboardAsync();
            }

            OnChanged();

            return false;
        }

        private void JoinLeaderboardAsync()
        {
            RequestsInProgress++;
            _webClient.JoinLeaderboardAsync(Uid, _playerName, JoinLeaderboardCallback);
        }

        /// <summary>
        /// Does nothing unless joined; otherwise the reply is handled by GetLeaderboardCallback.
        /// </summary>
        public void UpdateLeaderboardAsync()
        {
            if (!_isJoined)
            {
                return;
            }
            RequestsInProgress++;
            _webClient.GetLeaderboardAsync(Uid, GetLeaderboardCallback);
        }

        /// <summary>
        /// The reply text is not read; it only closes the request.
        /// </summary>
        private void JoinLeaderboardCallback(string result)
        {
            RequestsInProgress--;
        }

        /// <summary>
        /// A nonzero "rc", or any exception while parsing, clears the loaded data and drops the
        /// joined state; 0 is passed as the fallback when the key is missing.
        /// </summary>
        private void SetScoreInLeaderboardCallback(string result)
        {
            RequestsInProgress--;

            try
            {
                var dic = Json.Deserialize(result) as Dictionary<string, object>;

                var rc = ParseUtils.Parse("rc", dic, 0);

                if (rc != 0)
                {
                    _leaderboardData = new LeaderboardData();
                    _isJoined = false;
                }

            }
            catch 
            {
                _leaderboardData = new LeaderboardData();
                _isJoined = false;
            }

            OnChanged();
        }

        private void GetLeaderboardCallback(string result)
        {
            RequestsInProgress--;

            try
            {
                var dic = Json.Deserialize(result) as Dictionary<string, object>;

                var rc = ParseUtils.Parse("rc", dic, 0);

                if (rc == 0)
                {
                    // The leaderboard itself sits in the reply under a key equal to this
                    // controller's Uid; it is loaded into the existing data object.
                    var lbDic = ParseUtils.Parse(Uid, dic, new Dictionary<string, object>());
                    _leaderboardData.DeSerialize(lbDic.ToRepository());
                }
                else
                {
                    _leaderboardData = new LeaderboardData();
                    _isJoined = false;
                }

            }
            catch 
            {
                _leaderboardData = new LeaderboardData();
                _isJoined = false;
            }

            OnChanged();
        }

        public void SetPlayerScore(int score)
        {
            SetPlayerScore(score, false);
        }

        /// <summary>
        /// Keeps the highest of the new score, the stored best and the score in the loaded data,
        /// e.g. 120, 100 and 150 give 150. The score is only sent when joined and either the data
        /// reports a change or ignoreCheck is set. This reads _leaderboardData, so that object has
        /// to be set before the call, as Reset does.
        /// </summary>
        private void SetPlayerScore(int score, bool ignoreCheck)
        {
            _maxScore = Mathf.Max(score, _maxScore, _leaderboardData.Score);

            Debug.Log($"Set score in {Uid} - {_maxScore}");

            if (_isJoined)
            {
                if (_leaderboardData.UpdateCurrentPlayerScore(_maxScore) || ignoreCheck)
                {
                    RequestsInProgress++;
                    _webClient.SetScoreInLeaderboardAsync(Uid, _playerName, _maxScore, SetScoreInLeaderboardCallback);
                }
            }

            OnChanged();
        }

        public void Serialize(IDataRepository rep)
        {
            rep.Put("max_score", _maxScore);
            rep.Put("is_joined", _isJoined);
            rep.Put("player_name", _playerName);
            rep.Put("uid", Uid);
        }

        /// <summary>
        /// Missing keys fall back to 0, false or an empty string; the result is true in every case.
        /// </summary>
        public bool DeSerialize(IDataRepository dic)
        {
            _maxScore = dic.Get("max_score", 0);
            _isJoined = dic.Get("is_joined", false);
            _playerName = dic.Get("player_name", string.Empty);
            Uid = dic.Get("uid", string.Empty);

            return true;
        }

        /// <summary>
        /// Uid is kept, so the controller still targets the same leaderboard after a reset.
        /// </summary>
        public void Reset()
        {
            _maxScore = 0;
            _isJoined = false;
            _playerName = string.Empty;
            _leaderboardData = new LeaderboardData();
        }

        protected virtual void OnChanged()
        {
            // Copying the delegate to a local keeps a listener that unsubscribes between the null
            // check and the call from causing a null call.
            var handler = Changed;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler Changed;

        protected virtual void OnUpdateInProgressStateChanged()
        {
            var handler = UpdateInProgressStateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        public event EventHandler UpdateInProgressStateChanged;
    }
}
