/*
 * Serializable config entry that maps a currency item type to a gallery chest type and a piece
 * count; Unity fills the private fields and read-only properties expose them.
 */
namespace Assets.scripts.Common.Gallery.Configs
{
    using System;
    using Match3Museum;
    using UnityEngine;

    [Serializable]
    public class CurrencyToGalleryChestInfo
    {
        [SerializeField]
        private global::Common.CurrencyItemType _currencyItemType;

        [SerializeField]
        private GalleryM3ChestTypes _galleryM3Chest;
        /// <summary>
        /// Number of picture pieces this chest grants.
        /// </summary>
        [SerializeField]
        private int _piecesAmount;

        public CurrencyToGalleryChestInfo()
        {
            
        }

        public global::Common.CurrencyItemType ItemType => this._currencyItemType;
        public GalleryM3ChestTypes GalleryM3Chest => this._galleryM3Chest;
        public int PiecesAmount => this._piecesAmount;
    }
}
