/*
 * Marks a tutorial as finished whenever the scenarios queue reports a tutorial scenario finished;
 * other scenario types are ignored.
 */
using Assets.scripts.Common.Scenarios.Global;
using Common;

namespace Assets.scripts.Common.Scenarios.Tutorial
{
  public class FinishedTutorialsListener : IFinishedTutorialsListener
  {
    private readonly IScenariosQueue                    _scenariosQueue;
    private readonly IFinishedTutorialsManager          _finishedTutorials;

    public FinishedTutorialsListener(
      IScenariosQueue scenariosQueue,
      IFinishedTutorialsManager finishedTutorials)
    {
      _scenariosQueue = scenariosQueue;
      _finishedTutorials = finishedTutorials;
    }

    public void Initialize()
    {
      // Nothing is recorded until Initialize subscribes; calling it twice subscribes twice, though
      // the second finish call is dropped by the manager's already-finished check.
      _scenariosQueue.ScenarioFinished += HandleScenarioFinished;
    }

    private void HandleScenarioFinished(object sender, EventArgsGeneric<IScenario> e)
    {
      if (e.SomeObject.ScenarioType != ScenarioType.Tutorial)
      {
        return;
      }

      _finishedTutorials.FinishTutorial(e.SomeObject.Id);
    }
  }
}
