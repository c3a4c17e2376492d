/*
 * A currency catalogue: currency names and descriptions, an existence check, a sprite name for
 * each currency, and conversion of a raw reward dictionary into another dictionary.
 */
using System.Collections.Generic;

namespace Common {
	public interface ICurrencyConfig {
		IEnumerable<string> CurrencyNames { get; }

		CurrencyDescription GetCurrencyDescription(string currencyName);

		bool HasCurrency(string currencyName);

		Dictionary<string, object> GetConvertedRewards(Dictionary<string, object> notFixedRewardsDictionary);

		string GetSpriteName(string currencyName);
	}
}
