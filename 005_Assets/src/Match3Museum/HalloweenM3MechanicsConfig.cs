/*
 * Exposes a designer-edited list of ItemType values named awarded item types; the property returns
 * the list itself, so callers share it and can modify it.
 */
using System.Collections.Generic;
using Match3;
using UnityEngine;

namespace Match3Museum
{
	[CreateAssetMenu(menuName = "Configs/HalloweenM3MechanicsConfig")]
	public class HalloweenM3MechanicsConfig : ScriptableObject, IHalloweenM3MechanicsConfig
	{
		[SerializeField]
		private List<ItemType> _awardedItemTypes = new List<ItemType>();

		public List<ItemType> AwardedItemTypes
		{
			get { return _awardedItemTypes; }
		}
	}
}
