/*
 * Holds the description of one gallery picture: its sprite and size, the column and row counts, a
 * seed and mask sprites, the piece material and outline colour, and its price with a
 * free-to-obtain flag. The values are set once in the constructor and cannot be changed from
 * outside.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public class GalleryPictureInfo: IDisposable
    {
        public GalleryPictureInfo(Sprite sprite, float width, float height, int columnsCount, int rowsCount, int seed, List<Sprite> masks,
            Material material, Color color, bool canBeObtainedForFree, global::Common.CurrencyItem price)
        {
            Sprite = sprite;
            Width = width;
            Height = height;
            Columns = columnsCount;
            Rows = rowsCount;
            Seed = seed;
            Masks = masks;
            PieceMaterial = material;
            OutlineColor = color;
            Price = price;
            CanBeObtainedForFree = canBeObtainedForFree;
        }

        public Sprite Sprite { get; private set; }

        public float Width { get; private set; }

        public float Height { get; private set; }

        public int Columns { get; private set; }

        public int Rows { get; private set; }

        public int Seed { get; private set; }

        public List<Sprite> Masks { get; private set; }

        public Material PieceMaterial { get; private set; }

        public Color OutlineColor { get; private set; }

        public global::Common.CurrencyItem Price { get; private set; }

        public bool CanBeObtainedForFree { get; private set; }

        /// <summary>
        /// Disposing only drops the references to the sprite and the material and leaves the other
        /// values readable; it does not destroy those Unity objects.
        /// </summary>
        public void Dispose()
        {
            Sprite = null;
            PieceMaterial = null;
        }
    }
}
