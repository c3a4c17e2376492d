/*
 * Holds Unity-serialized data for one character appearance: its unique id, currency item type,
 * description key, visual prefab name and a set of From/To customization pairs. The data is
 * exposed through read-only properties over the serialized fields.
 */
using System;
using UnityEngine;

namespace Common
{
	[Serializable]
	public class CharacterAppearanceData
	{
		[SerializeField] private string _uniqueId;
		[SerializeField] private CharacterCustomizationData[] _customizations;
		[SerializeField] private CurrencyItemType _currencyItemType;
		[SerializeField] private string _descriptionKey;
		[SerializeField] private string _visualPrefabName;
		
		public CharacterCustomizationData[] Customizations => _customizations;
		public string UniqueId => _uniqueId;
		public CurrencyItemType CurrencyItemType => _currencyItemType;
        public string DescriptionKey => _descriptionKey;
        public string VisualPrefabName => _visualPrefabName;
    }

	[Serializable]
	public class CharacterCustomizationData
	{
		[SerializeField] private string _from;
		[SerializeField] private string _to;

        public string From => _from;
		public string To => _to;
	}
}
