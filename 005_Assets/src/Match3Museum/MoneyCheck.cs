/*
 * Passes or fails by the player's coin amount, using the base class's PassedWith rule, and reports
 * a change whenever the wallet changes.
 */
using Common;

namespace Match3Museum
{
    /// <summary>
    /// Compares the coins in the wallet with the configured value.
    /// </summary>
    public class MoneyCheck : CheckBase
    {
        private readonly IPlayerWallet _playerWallet;

        public MoneyCheck(IPlayerWallet playerWallet, CheckData checkData) : base(checkData)
        {
            _playerWallet = playerWallet;
        }

        /// <summary>
        /// Fires for a change in any currency, not only coins; Passed reads the coin amount afresh.
        /// </summary>
        private void PlayerWalletOnCurrencyChanged(object sender, CurrencyPack e)
        {
            OnChanged();
        }

        public override bool Passed()
        {
            return PassedWith(_playerWallet.GetAmountByCurrency(CurrencyItemType.Coins));
        }

        /// <summary>
        /// Pair with Unsubscribe, or the wallet's event keeps referencing this check.
        /// </summary>
        public override void Subscribe()
        {
            _playerWallet.CurrencyChanged += PlayerWalletOnCurrencyChanged;
        }

        public override void Unsubscribe()
        {
            _playerWallet.CurrencyChanged -= PlayerWalletOnCurrencyChanged;
        }
    }
}
