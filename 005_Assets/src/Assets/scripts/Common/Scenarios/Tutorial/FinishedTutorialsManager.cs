/*
 * Keeps the set of finished tutorial scenario ids as strings, loads it from the repository when
 * game state is updated and writes it into the repository before saving. Finishing or resetting a
 * tutorial changes the set only when its state actually flips, then raises TutorialStateUpdated
 * and requests a save.
 */
using System;
using System.Collections.Generic;
using Assets.scripts.Common.Scenarios.Global;
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Tutorial
{
  public class FinishedTutorialsManager : IFinishedTutorialsManager
  {
    private const string TutorialFinishedScenariosKey = "tutorial_finished_scenarios";

    public event EventHandler<EventArgsGeneric<ScenarioId>> TutorialStateUpdated;

    private readonly ISaveManager _saveManager;

    /// <summary>
    /// Ids are compared by ToString, so two ScenarioId values that print the same count as the same
    /// tutorial.
    /// </summary>
    private List<string> _finishedScenariosList = new List<string>();

    public FinishedTutorialsManager(IGameInitializator gameInitializator, ISaveManager saveManager)
    {
      _saveManager = saveManager;
      _saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
      gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
    }

    public bool IsFinished(ScenarioId id)
    {
      return IsFinishedInternal(id);
    }

    private bool IsFinishedInternal(ScenarioId id)
    {
      return _finishedScenariosList.Contains(id.ToString());
    }

    public void FinishTutorial(ScenarioId id)
    {
      if (IsFinishedInternal(id))
      {
        return;
      }

      _finishedScenariosList.Add(id.ToString());
      OnTutorialStateUpdated(new EventArgsGeneric<ScenarioId>(id));
      // The event is raised before the save request, so handlers already see the id as finished.
      _saveManager.Save(false, false);
    }

    public void ResetTutorial(ScenarioId id)
    {
      if (!IsFinishedInternal(id))
      {
        return;
      }

      _finishedScenariosList.Remove(id.ToString());
      OnTutorialStateUpdated(new EventArgsGeneric<ScenarioId>(id));
      _saveManager.Save(false, false);
    }

    private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
    {
      e.SomeObject.Put(TutorialFinishedScenariosKey, (IEnumerable<string>)_finishedScenariosList);
    }

    private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
    {
      // The current list is passed as the default, and the result replaces the list wholesale
      // rather than merging.
      _finishedScenariosList = e.SomeObject.Get(TutorialFinishedScenariosKey, _finishedScenariosList);
    }

    protected virtual void OnTutorialStateUpdated(EventArgsGeneric<ScenarioId> e)
    {
      EventHandler<EventArgsGeneric<ScenarioId>> handler = TutorialStateUpdated;
      if (handler != null) handler(this, e);
    }
  }
}
