/*
 * Condition that holds while the wallet can spend the configured currency pack. It subscribes to
 * wallet currency changes before the base StartListen and unsubscribes after the base StopListen.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Conditions
{
    public class EnoughCurrencyCondition : ScenarioCondition
    {
        private readonly IPlayerWallet _playerWallet;
        private readonly CurrencyPack _currencyPack;

        public EnoughCurrencyCondition(IPlayerWallet playerWallet, CurrencyPack currencyPack)
        {
            _playerWallet = playerWallet;
            _currencyPack = currencyPack;
        }

        public override void StartListen()
        {
            _playerWallet.CurrencyChanged += PlayerWalletCurrencyChanged;
            base.StartListen();
        }

        /// <summary>
        /// The changed pack passed with the event is ignored; the status is rechecked against the
        /// whole wallet.
        /// </summary>
        private void PlayerWalletCurrencyChanged(object sender, CurrencyPack e)
        {
            CheckExecuteStatus();
        }

        public override void StopListen()
        {
            base.StopListen();
            _playerWallet.CurrencyChanged -= PlayerWalletCurrencyChanged;
        }
        
        protected override void CheckExecuteStatus()
        {
            // The spend check is delegated entirely to the wallet's CanSpend, using the pack given
            // at construction.
            CanExecute = _playerWallet.CanSpend(_currencyPack);
        }
    }
}
