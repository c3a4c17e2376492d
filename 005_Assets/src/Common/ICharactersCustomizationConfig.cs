/*
 * Config of character appearances. Appearances can be looked up by unique id or by reward currency
 * type, or listed in full, and the config also holds lists of default owned and default available
 * ids.
 */
namespace Common {
	public interface ICharactersCustomizationConfig {
		CharacterAppearanceData GetCustomizationById(string uniqueId);
		CharacterAppearanceData GetCustomizationByReward(CurrencyItemType currencyType);
		CharacterAppearanceData[] GetAllCustomizations();
		string[] GetDefaultOwnedCustomizations();
		string[] GetDefaultAvailableCustomizations();
	}
}
