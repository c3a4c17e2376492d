/*
 * Scenario command that finishes after a delay: Execute starts a coroutine on the given ICoroutine
 * runner, which waits the configured seconds and then calls Finish.
 */
using System.Collections;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
    public class WaitScenarioCommand : AbstractBaseScenarioCommand
    {
        private readonly ICoroutine _coroutine;
        private readonly float _time;
        public WaitScenarioCommand(ICoroutine coroutine, float time)
        {
            _coroutine = coroutine;
            _time = time;
        }

        public override void Execute()
        {
            _coroutine.StartCoroutine(Waiting(_time));
        }

        private IEnumerator Waiting(float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Finish();
        }
    }
}
