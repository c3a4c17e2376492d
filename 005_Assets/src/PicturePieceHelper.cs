/*
 * Builds the material for one jigsaw piece of a room's picture. The picture's seed feeds
 * System.Random, so a room always produces the same edge layout. GetMaterial walks the grid row by
 * row and draws a mask sprite and an in/out flag for each piece's top and right edges. It reuses
 * the neighbours' right and top edges as the left and bottom, with the flag inverted, so adjacent
 * edges interlock. On reaching the requested piece it writes that piece's UV rectangle and four
 * masks into the material. Every draw shifts later ones, so the walk always starts at the first
 * piece.
 */
using System.Collections.Generic;
using Assets.scripts.Common.Gallery.Visual;
using Assets.scripts.Common.Gallery.Visual.Picture;
using Common;
using UnityEngine;

public class PicturePieceHelper : IPicturePieceHelper
{
    private readonly IGalleryLocationController _galleryLocationController;
    private readonly IResourcesManager _resourcesManager;

    /// <summary>
    /// Reseeded on every call, so results never depend on earlier calls.
    /// </summary>
    private System.Random _random;

    public PicturePieceHelper(IGalleryLocationController galleryLocationController, IResourcesManager resourcesManager)
    {
        _galleryLocationController = galleryLocationController;
        _resourcesManager = resourcesManager;
    }

    public Material GetMaterial(int room, int index)
    {
        // A fresh copy of the template per call, so setting per-piece properties leaves the loaded
        // resource unchanged.
        Material material = new Material(_resourcesManager.LoadResource<Material>("GalleryPicturePiece"));
        
        GalleryPictureInfo pictureInfo = _galleryLocationController.GetViewModels()[room].Picture;
        
        _random = new System.Random(pictureInfo.Seed);
        
        int rows = pictureInfo.Rows;
        int columns = pictureInfo.Columns;

        // Each piece spans 1/columns by 1/rows of UV space: 4 columns and 3 rows give 0.25 by
        // about 0.333.
        Vector2 size = new Vector2(1.0f / columns, 1.0f / rows);
        
        List<Sprite> masks = pictureInfo.Masks;
        
        // Per column, the top mask and flag of the piece below, reused as the bottom of the next
        // row's piece.
        Sprite[] previousRowLastMaskIndex = new Sprite[columns];
        // Right mask and flag of the piece just to the left.
        Sprite previousColumn = null;
        bool previousIn = false;
        bool[] previousInRowLastMaskIndex = new bool[columns];
        
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                // Row i starts at v = size.y * i, so row 0 is the bottom of UV space: i=1, j=2 in
                // a 4x3 grid gives min (0.5, 0.333) and max (0.75, 0.667).
                Vector2 minValue = new Vector2(size.x * j, size.y * i);
                Vector2 maxValue = minValue + size;

                Sprite maskLeft;
                Sprite maskTop;
                Sprite maskRight;
                Sprite maskBottom;

                bool maskLeftIn = false;
                bool maskTopIn = false;
                bool maskRightIn = false;
                bool maskBottomIn = false;

                if (j == 0)
                {
                    // masks[0] is reserved for outer border edges; inner edges draw from indices
                    // 1..Count-1 because Next excludes its upper bound.
                    maskLeft = masks[0];
                }
                else
                {
                    maskLeft = previousColumn;
                    // Inverted so a tab on one piece meets a slot on its neighbour.
                    maskLeftIn = !previousIn;
                }
                
                // The top edge is the border when i is rows-1, because rows climb in v.
                if (i == rows - 1)
                {
                    maskTop = masks[0];
                }
                else
                {
                    maskTop = masks[_random.Next(1, masks.Count)];
                    maskTopIn = _random.Next(0, 2) == 1;
                }
                
                if (j == columns - 1)
                {
                    maskRight = masks[0];
                }
                else
                {
                    maskRight = masks[_random.Next(1, masks.Count)];
                    maskRightIn = _random.Next(0, 2) == 1;
                }
                
                if (i == 0)
                {
                    maskBottom = masks[0];
                }
                else
                {
                    maskBottom = previousRowLastMaskIndex[j];
                    maskBottomIn = !previousInRowLastMaskIndex[j];
                }

                // Stored for every piece, target or not, so the random sequence and shared edges
                // match across calls.
                previousColumn = maskRight;
                previousIn = maskRightIn;
                previousRowLastMaskIndex[j] = maskTop;
                previousInRowLastMaskIndex[j] = maskTopIn;

                // index is row-major, i * columns + j: with 4 columns, index 6 is row 1, column 2.
                if ((i * columns + j) == index)
                {
                    material.SetVector("_MinMaxUVs", new Vector4(minValue.x, minValue.y, maxValue.x, maxValue.y));
                    
                    material.SetTexture("_MaskLeft", maskLeft.texture);
                    material.SetFloat("_MaskLeftType", maskLeftIn ? 1 : 0);
                    
                    material.SetTexture("_MaskTop", maskTop.texture);
                    material.SetFloat("_MaskTopType", maskTopIn ? 1 : 0);
                    
                    material.SetTexture("_MaskRight", maskRight.texture);
                    material.SetFloat("_MaskRightType", maskRightIn ? 1 : 0);
                    
                    material.SetTexture("_MaskBottom", maskBottom.texture);
                    material.SetFloat("_MaskBottomType", maskBottomIn ? 1 : 0);
                    
                    return material;
                }
            }
        }

        // Reached only when index is outside 0..rows*columns-1; the template copy is then returned
        // with no piece properties set.
        return material;
    }
}
