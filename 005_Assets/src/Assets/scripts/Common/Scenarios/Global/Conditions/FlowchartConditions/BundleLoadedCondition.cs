/*
 * Tracks whether one named asset bundle is loaded. Each BundlesLoadedEvent from the resources
 * manager causes IsBundleLoaded to be asked again for this condition's bundle name.
 */
using Common;
using System;

namespace Assets.scripts.Common.Scenarios.Global.Conditions.FlowchartConditions
{
    public class BundleLoadedCondition : ScenarioCondition
    {
        private readonly IResourcesManager _resourcesManager;
        private readonly string _bundleName;

        public BundleLoadedCondition(IResourcesManager resourcesManager, string bundleName)
        {
            _resourcesManager = resourcesManager;
            _bundleName = bundleName;
        }

        public override void StartListen()
        {
            _resourcesManager.BundlesLoadedEvent += HandleBundlesLoaded;
            base.StartListen();
        }

        /// <summary>
        /// The event carries no bundle name, so every load event causes a fresh query for this
        /// condition's own bundle.
        /// </summary>
        private void HandleBundlesLoaded(object sender, EventArgs e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _resourcesManager.BundlesLoadedEvent -= HandleBundlesLoaded;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _resourcesManager.IsBundleLoaded(_bundleName);
        }
    }
}
