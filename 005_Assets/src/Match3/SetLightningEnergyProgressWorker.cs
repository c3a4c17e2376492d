/*
 * Worker that, in a single coroutine step, sets a lightning boost to the progress value given at
 * construction, asks it to play its progress effect and reports completion, without ever yielding
 * a value.
 */
using System.Collections;
using Common;

namespace Match3
{
    public class SetLightningEnergyProgressWorker : Worker
    {
        private IBoostLightningProgress _lightningProgress;

        private float _progress;

        public SetLightningEnergyProgressWorker(IBoostLightningProgress lightningProgress, float progress)
        {
            _lightningProgress = lightningProgress;
            _progress = progress;
        }

        public override IEnumerator Start()
        {
            _lightningProgress.SetProgress(_progress);
            _lightningProgress.PlayEffectProgress();
            OnEndWork();
            yield break;
        }
    }
}
