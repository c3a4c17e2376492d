/*
 * Pays a fixed amount of one currency into the player's wallet at most once per key. The key is
 * wrapped in a CommandDescription and checked against the completed-commands storage before
 * paying, and the command marks the key completed right after paying.
 */
using Match3Museum;
using Common;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
	public class AddMoneyScenarioCommand : AbstractBaseScenarioCommand
	{
		private readonly CommandDescription _commandDescription;
		private readonly ICompletedCommandsStorage _completedCommandsStorage;
		private readonly IPlayerWallet _playerWallet;
		private readonly CurrencyItemType _currencyType;
		private readonly int _amount;

		public AddMoneyScenarioCommand(ICompletedCommandsStorage completedCommandsStorage,
			IPlayerWallet playerWallet, CurrencyItemType currencyType, int amount, string key)
		{
			_completedCommandsStorage = completedCommandsStorage;
			_playerWallet = playerWallet;
			_currencyType = currencyType;
			_amount = amount;
			_commandDescription = new CommandDescription(key);
		}

		public override void Execute()
		{
			// When the key is already completed, the wallet is left untouched. Finish still runs,
			// so a replayed scenario moves on without paying twice.
			if (_completedCommandsStorage.GetIsCommandCompleted(_commandDescription) == false)
			{
				_playerWallet.Add(CurrencyPack.FromItem(new CurrencyItem(new CurrencyItemType(_currencyType.Type), _amount)),
						new CurrencyDiffMetaData("scenario"), false);
				_completedCommandsStorage.MarkCommandAsCompleted(_commandDescription);
			}
			Finish();
		}
	}
}
