/*
 * Holds one chest entry for the Match-3 gallery, set in the Unity Inspector: it pairs a chest type
 * with a currency type, a sprite id, a name key and a puzzle piece count.
 */
using Common;
using System;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.M3
{
    /// <summary>
    /// Serializable so Unity can save and edit these private fields inside a containing asset; each
    /// property only returns its field, so values change only through serialization.
    /// </summary>
    [Serializable]
    public class GalleryM3ChestDescription
    {
        [SerializeField]
        private Match3Museum.GalleryM3ChestTypes _chestType;
        [SerializeField]
        private CurrencyItemType _correspondingCurrencyType;
        [SerializeField]
        private string _spriteId;
        [SerializeField]
        private string _nameKey;
        [SerializeField]
        private int _puzzlePiecesCount;

        public Match3Museum.GalleryM3ChestTypes ChestType => _chestType;

        public CurrencyItemType CorrespondingCurrencyType => _correspondingCurrencyType;

        public int PuzzlePiecesCount => _puzzlePiecesCount;

        public string SpriteId => _spriteId;

        public string NameKey => _nameKey;
    }
}
