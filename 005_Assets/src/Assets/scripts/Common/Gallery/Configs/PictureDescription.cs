/*
 * A serialized picture config whose values come from the inspector through Unity serialization.
 * Code reads them through get-only properties and has no way to change them.
 */
using System;
using Common;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Configs
{
    /// <summary>
    /// Config of one room's picture: image, size, piece grid, mask, outline colour and price.
    /// </summary>
    [Serializable]
    public class PictureDescription
    {
        [SerializeField] private string _pictureName;
        /// <summary>
        /// The id of the mask entry this picture uses.
        /// </summary>
        [SerializeField] private string _maskID;
        [SerializeField] private float _width;
        [SerializeField] private float _height;
        /// <summary>
        /// Columns and rows give the piece grid; for example, 4 columns by 3 rows makes 12 pieces.
        /// </summary>
        [SerializeField] private int _columnsCount;
        [SerializeField] private int _rowsCount;
        [SerializeField] private int _seed;
        [SerializeField] private Color _outlineColor;
        /// <summary>
        /// Read alongside Price; nothing in this class ties the free flag and the price together.
        /// </summary>
        [SerializeField] private bool _canBeObtainedForFree;
        [SerializeField] private CurrencyPack _price;

        public string PictureName { get { return _pictureName; } }
        public string MaskID { get { return _maskID; } }
        public float Width { get { return _width; } }
        public float Height { get { return _height; } }
        public int ColumnsCount { get { return _columnsCount; } }
        public int RowsCount { get { return _rowsCount; } }
        public int Seed { get { return _seed; } }
        public Color OutlineColor { get { return _outlineColor; } }
        public bool CanBeObtainedForFree { get { return _canBeObtainedForFree; } }
        public CurrencyPack Price { get { return _price; } }
    }
}
