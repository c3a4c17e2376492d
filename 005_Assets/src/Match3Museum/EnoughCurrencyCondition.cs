/*
 * Marks the condition executable whenever the wallet can spend a fixed currency pack. It checks
 * again on every wallet currency change between StartListen and StopListen.
 */
using Assets.scripts.Common.Scenarios.Global.Conditions;

namespace Match3Museum {
    public class EnoughCurrencyCondition : ScenarioCondition {
        private readonly IPlayerWallet _playerWallet;
        private readonly Common.CurrencyPack _currencyPack;

        public EnoughCurrencyCondition(IPlayerWallet playerWallet, Common.CurrencyPack currencyPack) {
            _playerWallet = playerWallet;
            _currencyPack = currencyPack;
        }

        public override void StartListen() {
            base.StartListen();
            _playerWallet.CurrencyChanged += PlayerWalletCurrencyChanged;
            // This first check covers a balance that is already enough before any change event
            // fires.
            CheckExecuteStatus();
        }

        private void PlayerWalletCurrencyChanged(object sender, Common.CurrencyPack e) {
            CheckExecuteStatus();
        }

        public override void StopListen() {
            base.StopListen();
            // Without this, the wallet's event would keep calling this condition after it stops
            // listening.
            _playerWallet.CurrencyChanged -= PlayerWalletCurrencyChanged;
        }

        protected override void CheckExecuteStatus() {
            CanExecute = _playerWallet.CanSpend(_currencyPack);
        }
    }
}
