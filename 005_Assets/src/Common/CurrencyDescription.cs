/*
 * Describes one currency as serialized Unity data: name, check type, sprite name, aliases,
 * tracking name and a balance override, filled through the private serialized fields and exposed
 * through getters only.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
	[System.Serializable]
	public class CurrencyDescription
	{
		public string Name
		{
			get { return _name; }
		}

		public CurrencyCheckType CheckType
		{
			get { return _currencyCheckType; }
		}

		public string SpriteName
		{
			get { return _spriteName; }
		}

		/// <summary>
		/// Returns the stored list itself, so a caller that changes it changes this description.
		/// </summary>
		public List<string> AliasesList
		{
			get { return _aliasesList; }
		}
		
		public string CurrencyBalanceEventTrackingName
		{
			get { return _currencyBalanceEventTrackingName; }
		}
		
		public string CurrencyBalanceOverride
		{
			get { return _currencyBalanceOverride; }
		}

		[SerializeField] private string _name;
		[SerializeField] private CurrencyCheckType _currencyCheckType;
		[SerializeField] private string _spriteName;
		[SerializeField] private string _currencyBalanceEventTrackingName;
		[SerializeField] private string _currencyBalanceOverride;
		
		[SerializeField] private List<string> _aliasesList;
	}
}
