using System;

namespace Common
{
    /// <summary>
    /// The calls to the game's server. Each callback gets the answer's text, or null when the call
    /// failed; callbacks come on the game loop.
    /// </summary>
    public interface IWebClient
    {
        /// <summary>
        /// Raised when a call fails after one succeeded, or succeeds after one failed.
        /// </summary>
        event EventHandler<EventArgsGeneric<bool>> IsErrorStateChanged;

        bool IsBusy { get; }
        bool IsErrorState { get; }
        string SessionToken { get; }
        string XsfUrl { get; }

        void GetServerTime(Action<string> callback);
        void GetServerVariables(Action<string> callback);
        void GetInGameEvents(Action<string> callback);
        void GetSessionToken(Action<string> callback);
        void GetLeaderboardAsync(string uid, Action<string> callback);
        void JoinLeaderboardAsync(string uid, string playerName, Action<string> callback);
        void SetScoreInLeaderboardAsync(string uid, string playerName, int score, Action<string> callback);
        void DoMigration(string save, Action<string> callback);
    }
}
