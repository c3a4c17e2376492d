/*
 * Removes the currency binding registered under the stored tag, then calls OnDone in the same Do
 * call.
 */
using Assets.scripts.Common.Bindings;

namespace Common
{
    public class DeactivateCurrencyBindingCommand : Command
    {
        private readonly ICurrencyBindings _currencyBindings;
        private readonly Tag _tag;

        public DeactivateCurrencyBindingCommand(ICurrencyBindings currencyBindings, Tag tag)
        {
            _currencyBindings = currencyBindings;
            _tag = tag;
        }

        public override void Do()
        {
            _currencyBindings.RemoveCurrencyBinding(_tag);
            OnDone();
        }
    }
}
