/*
 * Resets the wallet's balance of one currency to a fixed amount the first time the command with
 * this key runs. Completion is recorded under the key, so later executions skip the reset. In both
 * cases the command finishes immediately.
 */
using Common;
using Match3Museum;

namespace Assets.scripts.Common.Scenarios.Global.Commands
{
	public class SetMoneyScenarioCommand : AbstractBaseScenarioCommand
	{
		private readonly CommandDescription _commandDescription;
		private readonly ICompletedCommandsStorage _completedCommandsStorage;
		private readonly IPlayerWallet _playerWallet;
		private readonly CurrencyItemType _currencyType;
		private readonly int _amount;

		public SetMoneyScenarioCommand(ICompletedCommandsStorage completedCommandsStorage, IPlayerWallet playerWallet, CurrencyItemType currencyType, int amount, string key)
		{
			_completedCommandsStorage = completedCommandsStorage;
			_playerWallet = playerWallet;
			_currencyType = currencyType;
			_amount = amount;
			_commandDescription = new CommandDescription(key);
		}

		public override void Execute()
		{
			if (!_completedCommandsStorage.GetIsCommandCompleted(_commandDescription))
			{
				// Builds a one-item pack from a new CurrencyItemType made from the configured
				// type's Type, and tags the change with "scenario" metadata.
				_playerWallet.Reset(CurrencyPack.FromItem(new CurrencyItem(new CurrencyItemType(_currencyType.Type), _amount)),
					new CurrencyDiffMetaData("scenario"), false);
				// The key is marked only after Reset returns. If Reset throws, the key is never
				// recorded.
				_completedCommandsStorage.MarkCommandAsCompleted(_commandDescription);
			}

			Finish();
		}
	}
}
