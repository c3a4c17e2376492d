/*
 * Adds one prioritised currency binding to the currency bindings service, then calls OnDone. The
 * factory builds that binding for bats in the celebration group with priority 0.
 */
using Assets.scripts.Common.Bindings;

namespace Common
{
	public class ActivateCurrencyBindingCommand : Command
	{
		private readonly ICurrencyBindings _currencyBindings;
		private readonly CurrencyBindingWithPriority _currencyBinding;

		public ActivateCurrencyBindingCommand(ICurrencyBindings currencyBindings, CurrencyBindingWithPriority currencyBinding)
		{
			_currencyBindings = currencyBindings;
			_currencyBinding = currencyBinding;
		}

		public override void Do()
		{
			_currencyBindings.AddCurrencyBinding(_currencyBinding);
			OnDone();
		}
	}
}
