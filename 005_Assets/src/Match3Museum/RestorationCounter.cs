/*
 * Judges the progress counter of the restoration for one interactive object through the base
 * class's PassedWith, and reports a change whenever that counter changes. The restoration is
 * looked up once at construction. If none exists for the name, Passed is always false and no
 * handler is attached.
 */
using System;
using Assets.scripts.Common.RestorableInteractives;
using UnityEngine;

namespace Match3Museum
{
    public class RestorationCounter : CheckFlag
    {
        private readonly InteractiveRestoration _restoration;

        public RestorationCounter(Common.RestorableInteractives.IRestorationsAggregator restorationsAggregator, CheckData checkData, InteractiveObjectsNames interactiveName) : base(checkData)
        {
            _restoration = restorationsAggregator.GetRestorationByInteractive(interactiveName);
        }
        
        private void OnLevelChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        public override bool Passed()
        {
            return _restoration != null && PassedWith(_restoration.Counter.CurrentProgress);
        }

        public override void Subscribe()
        {
            if (_restoration != null)
            {
                // The null checks here and in Unsubscribe keep a missing restoration from being
                // dereferenced.
                _restoration.Counter.Changed += OnLevelChanged;
            }
        }

        public override void Unsubscribe()
        {
            if (_restoration != null)
            {
                _restoration.Counter.Changed -= OnLevelChanged;
            }
        }
    }
}
