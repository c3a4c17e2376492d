/*
 * A ScriptableObject asset listing every character appearance, plus id arrays for the default
 * owned and default available customizations, with lookups by unique id or by currency item type.
 */
using System.Linq;
using UnityEngine;

namespace Common
{
	public class CharactersCustomizationConfig : ScriptableObject, ICharactersCustomizationConfig
	{
		[SerializeField] private CharacterAppearanceData[] _charactersCustomizations;
		[SerializeField] private string[] _defaultOwnedCustomizations;
		[SerializeField] private string[] _defaultAvailableCustomizations;

		public CharacterAppearanceData GetCustomizationById(string uniqueId)
		{
			// Returns the first match, or null when no entry has that id.
			return _charactersCustomizations.FirstOrDefault(data => data.UniqueId == uniqueId);
		}

		public CharacterAppearanceData GetCustomizationByReward(CurrencyItemType currencyType)
		{
			return _charactersCustomizations.FirstOrDefault(data => data.CurrencyItemType == currencyType);
		}

		/// <summary>
		/// Returns the serialized array itself, so any change a caller makes alters the asset's
		/// data.
		/// </summary>
		public CharacterAppearanceData[] GetAllCustomizations()
		{
			return _charactersCustomizations;
		}

		public string[] GetDefaultOwnedCustomizations()
		{
			return _defaultOwnedCustomizations;
		}

		public string[] GetDefaultAvailableCustomizations()
		{
			return _defaultAvailableCustomizations;
		}
	}
}
