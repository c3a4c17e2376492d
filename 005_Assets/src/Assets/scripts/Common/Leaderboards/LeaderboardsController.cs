/*
 * Owns one LeaderboardController per uid given at construction and routes each per-uid call to the
 * matching controller; unknown uids do nothing or return a default. It ties the leaderboards to
 * game persistence: before a save it puts the whole list into the repository under one key. On
 * load it resets every leaderboard, then copies saved state into those whose uid still exists. Any
 * leaderboard change triggers a save and a Changed event, and Dispose detaches only the
 * per-leaderboard handlers.
 */
namespace Assets.scripts.Common.Leaderboards
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using global::Common;
  using Match3Museum;

  /// <summary>
  /// Leaderboards controller. Top level wrapper for the common leadebord controller interface.
  /// </summary>
  public class LeaderboardsController : ILeaderboardsController, IDisposable
  {
    private readonly IGameInitializator _gameInitializator;
    private readonly ISaveManager _saveManager;
    private readonly IWebClient _webClient;
    private List<ILeaderboardController> _leaderboards = new List<ILeaderboardController>();

    /// <summary>
    /// Private, so only members of this class can construct it.
    /// </summary>
    private LeaderboardsController(IGameInitializator gameInitializator, ISaveManager saveManager,
      string[] uids, IWebClient webClient)
    {
      this._gameInitializator = gameInitializator;
      this._saveManager = saveManager;
      this._webClient = webClient;

      this._gameInitializator.UpdateGameStateFromRepository += this.HandleLoad;
      this._gameInitializator.AfterOverwriteGameState += this.HandleAfterLoad;

      this._saveManager.BeforeSavingToRepository += this.HandleBeforeSaving;

      foreach (var uid in uids)
      {
        ILeaderboardController lc = new LeaderboardController(uid, this._webClient);
        this._leaderboards.Add(lc);

        lc.Changed += this.HandleLeaderboardStateChanged;
        lc.UpdateInProgressStateChanged += this.HandleLeaderboardUpdateInProgressChanged;
      }
    }

    private void HandleLeaderboardUpdateInProgressChanged(object sender, EventArgs e)
    {
      this.OnUpdateInProgressStateChanged();
    }

    private void HandleLeaderboardStateChanged(object sender, EventArgs e)
    {
      // Each state change of any single leaderboard is saved at once, before listeners hear of it.
      this._saveManager.Save(false, false);

      this.OnChanged();
    }

    private void HandleBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
    {
      // Stores the controller list itself under the key that HandleLoad reads back, so the saved
      // form depends on how the repository serializes LeaderboardController objects.
      e.SomeObject.Put("leaderboards_state", this._leaderboards);
    }

    private void HandleAfterLoad(object sender, EventArgsGeneric<bool> e)
    {
      this.OnChanged();
    }

    private void HandleLoad(object sender, EventArgsGeneric<IDataRepository> e)
    {
      // Reset first, so leaderboards with no saved entry do not keep state from before the load.
      foreach (var l in this._leaderboards)
      {
        l.Reset();
      }

      var ar = e.SomeObject.GetArray<LeaderboardController>("leaderboards_state");

      foreach (var l in ar)
      {
        var lc = this._leaderboards.FirstOrDefault(t => t.Uid == l.Uid);

        if (lc != null)
        {
          // Saved entries are copied over through a new DataRepository rather than replacing the
          // live controllers, which keeps the event subscriptions made in the constructor. Entries
          // for uids not configured now are dropped.
          var dr = new DataRepository();
          l.Serialize(dr);
          lc.DeSerialize(dr);
        }
      }

      this.OnChanged();
    }

    public event EventHandler Changed;

    public event EventHandler UpdateInProgressStateChanged;

    public string[] Leaderboards
    {
      get
      {
        return this._leaderboards.Select(l => l.Uid).ToArray();
      }
    }

    public bool IsJoined(string uid)
    {
      var lc = this._leaderboards.FirstOrDefault(l => l.Uid == uid);
      return lc != null && lc.IsJoined;
    }

    public void Join(string uid, string playerName)
    {
      var lc = this._leaderboards.FirstOrDefault(l => l.Uid == uid);
      if (lc != null)
      {
        lc.Join(playerName);
      }
    }

    public void SetPlayerScore(string uid, int score)
    {
      var lc = this._leaderboards.FirstOrDefault(l => l.Uid == uid);
      if (lc != null)
      {
        lc.SetPlayerScore(score);
      }
    }

    public void UpdateLeaderboardAsync(string uid)
    {
      var lc = this._leaderboards.FirstOrDefault(l => l.Uid == uid);
      if (lc != null)
      {
        lc.UpdateLeaderboardAsync();
      }
    }

    public bool IsUpdateInProgress
    {
      get
      {
        // True while at least one leaderboard is updating; false when there are no leaderboards.
        return this._leaderboards.Any(l => l.IsUpdateInProgress);
      }
    }

    public void Dispose()
    {
      foreach (var b in this._leaderboards)
      {
        b.Changed -= this.HandleLeaderboardStateChanged;
        b.UpdateInProgressStateChanged -= this.HandleLeaderboardUpdateInProgressChanged;
      }
    }

    public LeaderboardData GetLeaderboardData(string uid)
    {
      var lc = this._leaderboards.FirstOrDefault(l => l.Uid == uid);
      if (lc != null)
      {
        return lc.GetLeaderboardData();
      }

      // An unknown uid yields an empty LeaderboardData rather than null.
      return new LeaderboardData();
    }

    protected virtual void OnChanged()
    {
      var handler = this.Changed;
      if (handler != null) handler(this, EventArgs.Empty);
    }

    protected virtual void OnUpdateInProgressStateChanged()
    {
      var handler = this.UpdateInProgressStateChanged;
      if (handler != null) handler(this, EventArgs.Empty);
    }
  }
}
