/*
 * Maps a currency item type to its gallery chest description through a designer-edited list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
	[CreateAssetMenu(
		fileName = "gallery_chest_config",
		menuName = "Configs/gallery_chest_config",
		order = 5)]
	public class GalleryChestConfig : ScriptableObject, IGalleryChestConfig
	{
		[SerializeField]
		private List<CurrencyToGalleryChestInfo> _currencyToGalleryChestInfoList;

		/// <summary>
		/// Returns the first entry whose ItemType equals the given currency; an unmapped currency
		/// throws NotImplementedException rather than returning null, so every currency passed in
		/// needs an entry in the asset.
		/// </summary>
		public CurrencyToGalleryChestInfo GetChestTypeByCurrency(CurrencyItemType currencyItemType)
		{
			var galleryChestInfo = _currencyToGalleryChestInfoList
				.FirstOrDefault(t => t.ItemType == currencyItemType);

			if (galleryChestInfo != null)
				return galleryChestInfo;

			throw new NotImplementedException("GalleryM3ChestTypes is not found for currencyItemType = " + currencyItemType);
		}
	}
}
