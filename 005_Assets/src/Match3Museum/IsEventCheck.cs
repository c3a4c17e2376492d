using System;
using Assets.scripts.Common.States;

namespace Match3Museum
{
    /// <summary>
    /// Base of the checks on celebrations: _inited tells that the celebrations config has arrived,
    /// and Changed is raised when it does.
    /// </summary>
    public abstract class IsEventCheck : CheckBase
    {
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        protected bool _inited;

        protected IsEventCheck(IImprovedCelebrationsManager celebrationsManager, CheckData checkData) : base(checkData)
        {
            _celebrationsManager = celebrationsManager;
            _inited = celebrationsManager.IsConfigReceived;
        }

        public override void Subscribe()
        {
            _celebrationsManager.ConfigReceived += HandleConfigReceived;
        }

        public override void Unsubscribe()
        {
            _celebrationsManager.ConfigReceived -= HandleConfigReceived;
        }

        private void HandleConfigReceived(object sender, EventArgs e)
        {
            _inited = true;
            OnChanged();
        }
    }
}
