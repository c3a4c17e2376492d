/*
 * Reports a scenario condition as executable once the shop manager is initialized, either by
 * reading IsInitialized or by taking the bool carried in the Initialized event while listening.
 */
using Common.Scenarios;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class ShopReadyCondition : ScenarioCondition
    {
        private readonly Match3Museum.IShopManager _shopManager;

        public ShopReadyCondition(Match3Museum.IShopManager shopManager)
        {
            _shopManager = shopManager;
        }

        public override void StartListen()
        {
            _shopManager.Initialized += HandleInitialized;
            base.StartListen();
        }

        /// <summary>
        /// Unlike CheckExecuteStatus, this takes CanExecute straight from the event payload, so a
        /// false payload clears it.
        /// </summary>
        private void HandleInitialized(object sender, global::Common.EventArgsGeneric<bool> e)
        {
            CanExecute = e.SomeObject;
        }

        public override void StopListen()
        {
            base.StopListen();
            _shopManager.Initialized -= HandleInitialized;
        }

        protected override void CheckExecuteStatus()
        {
            CanExecute = _shopManager.IsInitialized;
        }
    }
}
