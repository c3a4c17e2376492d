/*
 * Maps a currency item type to an interactive object name, an inventory item and an item type
 * list, and HasItemTypeList reports whether that list exists for the currency.
 */
namespace Match3Museum
{
    using Common;

    public interface IRewardSettingsConfig
	{
		InteractiveObjectsNames GetInteractiveObjectName(CurrencyItemType currency);

		PlayerInventoryItem GetPlayerInventoryItem(CurrencyItemType currency);

		CurrencyToItemType GetItemTypeList(CurrencyItemType currency);
        
        bool HasItemTypeList(CurrencyItemType currency);
    }
}
