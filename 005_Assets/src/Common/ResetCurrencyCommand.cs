/*
 * Resets the player's wallet with a currency pack and diff metadata, passing whether to save, then
 * calls OnDone.
 */
using Match3Museum;

namespace Common
{
	public class ResetCurrencyCommand : Command
	{
		private readonly IPlayerWallet _playerWallet;
		private readonly CurrencyPack _currencyPack;
		private readonly CurrencyDiffMetaData _diffMetaData;
		/// <summary>
		/// Defaults to true. The factory does not pass it, so the Halloween bats reset requests
		/// saving.
		/// </summary>
		private readonly bool _isSaveNeeded;

		public ResetCurrencyCommand(IPlayerWallet playerWallet, CurrencyPack currencyPack,
			CurrencyDiffMetaData diffMetaData, bool isSaveNeeded = true)
		{
			_playerWallet = playerWallet;
			_currencyPack = currencyPack;
			_diffMetaData = diffMetaData;
			_isSaveNeeded = isSaveNeeded;
		}

		public override void Do()
		{
			_playerWallet.Reset(_currencyPack, _diffMetaData, _isSaveNeeded);
			OnDone();
		}
	}
}
