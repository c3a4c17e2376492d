/*
 * Has the injected celebrations manager restore its celebration states, then calls OnDone
 * immediately, so the command completes inside Do without waiting on anything else.
 */
using Assets.scripts.Common.States;
using Common;
using Zenject;

namespace Match3Museum
{
    public class RestoreCelebrationsCommand : Command
    {
        private readonly IImprovedCelebrationsManager _improvedCelebrationsManager;

        [Inject]
        public RestoreCelebrationsCommand(IImprovedCelebrationsManager improvedCelebrationsManager)
        {
            _improvedCelebrationsManager = improvedCelebrationsManager;
        }

        public override void Do()
        {
            _improvedCelebrationsManager.RestoreCelebrationStates();
            OnDone();
        }
    }
}
