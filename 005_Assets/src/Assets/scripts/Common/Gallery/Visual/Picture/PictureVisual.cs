/*
 * Builds a jigsaw picture from one sprite by splitting it into a columns × rows grid of piece
 * objects. UpdatePicture reuses, trims or creates pieces and places each one. It gives each piece
 * its UV window and picks edge masks from a seeded random source, so a given seed repeats the same
 * cuts. SetActivePiece then toggles single pieces. The full sprite is shown only while every piece
 * is active, and the fake piece only while none is. Pieces are stored row-major with row 0 at the
 * bottom, so index = row × columns + column, the same index used by SetActivePiece and
 * GetPieceTransform.
 */
#region using directives

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion

namespace Assets.scripts.Common.Gallery.Visual.Picture
{
    public class PictureVisual : MonoBehaviour, IPictureVisual, System.IDisposable
    {
        #region Editor Fields

        [SerializeField] private SpriteRenderer _spriteRenderer;
        [SerializeField] private GameObject _fakePiece;
        [SerializeField] private GameObject _pictureDoneFX;

        #endregion

        /// <summary>
        /// Recreated from the picture's seed on each update. The edge shapes stay repeatable only
        /// while the number and order of Next calls below stay the same.
        /// </summary>
        private System.Random _random;
        private readonly List<IPicturePieceVisual> _picturePieceVisuals = new List<IPicturePieceVisual>();
        
        #region Unity CallBacks

        private void Awake()
        {
            // The whole sprite stays hidden until SetActivePiece finds all pieces active.
            _spriteRenderer.enabled = false;
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            _spriteRenderer.sprite = null;
            foreach (var item in _picturePieceVisuals)
                item.Dispose();
            _picturePieceVisuals.Clear();
        }

        #endregion

        public void UpdatePicture(GalleryPictureInfo p)
        {
            UpdatePicture(p.Sprite, p.Width, p.Height, p.Columns, p.Rows, p.Seed, p.Masks, p.PieceMaterial, p.OutlineColor);
            // Pieces made with new GameObject start active, while reused pieces keep their
            // previous state, so the fake piece appears only if every piece is currently inactive.
            _fakePiece.SetActive(!_picturePieceVisuals.Any(x => x.IsActive));
        }

        public void ResetPicture()
        {
            _spriteRenderer.sprite = null;
        }

        public void SetActivePiece(int index, bool active)
        {
            _picturePieceVisuals[index]
                .SetActive(active);

            // For example, with 4 pieces of which 3 are active, the full sprite stays disabled and
            // the fake piece stays hidden.
            _spriteRenderer.enabled = _picturePieceVisuals.All(x => x.IsActive);
            _fakePiece.SetActive(!_picturePieceVisuals.Any(x => x.IsActive));
        }

        public void PlayPictureDoneFX()
        {
            _pictureDoneFX.SetActive(true);
        }

        public Transform GetPieceTransform(int index)
        {
            return _picturePieceVisuals[index].Transform;
        }

        private void UpdatePicture(Sprite sprite, float width, float height, int columnsCount, int rowsCount,
            int seed, List<Sprite> masks, Material pieceMaterial, Color outlineColor)
        {
            _pictureDoneFX.SetActive(false);
            _random = new System.Random(seed);
            _spriteRenderer.sprite = sprite;
            _spriteRenderer.size = new Vector2(width, height);

            // Extra pieces are disposed and missing ones added; existing ones are reused.
            for (var i = _picturePieceVisuals.Count - 1; i >= columnsCount * rowsCount; --i)
            {
                _picturePieceVisuals[i].Dispose();
                _picturePieceVisuals.RemoveAt(i);
            }
            // Example: 6 existing pieces and a new 3×3 grid create 3 more. With 12 existing
            // pieces, the loop above removes 3 and this count becomes 0.
            var piecesCount = columnsCount * rowsCount - _picturePieceVisuals.Count;

            for (var i = 0; i < piecesCount; ++i)
            {
                var go = new GameObject();
                var pieceVisual = go.AddComponent<PicturePieceVisual>();
                pieceVisual.SetParent(gameObject.transform);
                // Each piece gets its own copy of the material, so its UVs, masks and outline
                // colour don't change the other pieces.
                pieceVisual.SetMaterial(new Material(pieceMaterial));
                _picturePieceVisuals.Add(pieceVisual);
            }

            // Example: width 4, height 2, 2 columns and 1 row give a cell of (2, 2), a bottom-left
            // corner of (-2, -1) and UV cells of (0.5, 1).
            var fullSize = new Vector2(width / columnsCount, height / rowsCount);
            var leftDown = new Vector2(width, height) / -2.0f;
            var uvSize = new Vector2(1f / columnsCount, 1f / rowsCount);
            var size = new Vector2(width / columnsCount, height / rowsCount);
            // Scale is the cell size times pixels-per-unit over the texture size, doubled. For
            // example, a 2×2 cell on a 400×200 texture at 100 pixels per unit gives 0.5 × 2 = 1
            // and 1 × 2 = 2.
            size.x *= (sprite.pixelsPerUnit / sprite.textureRect.width);
            size.y *= (sprite.pixelsPerUnit / sprite.textureRect.height);
            size *= 2;

            // prevMasks and prevTopTypes hold, per column, the top edge of the piece in the row
            // below. prevRightMask and prevRightType hold the right edge of the piece just to the
            // left.
            var prevMasks = new Sprite[columnsCount];
            Sprite prevRightMask = null;
            var prevRightType = false;
            var prevTopTypes = new bool[columnsCount];

            for (var rowsIndex = 0; rowsIndex < rowsCount; ++rowsIndex)
                for (var columnsIndex = 0; columnsIndex < columnsCount; ++columnsIndex)
                {
                    var pieceVisual = _picturePieceVisuals[rowsIndex * columnsCount + columnsIndex];

                    pieceVisual.SetScale(size);

                    // With the numbers above, the piece in column 1 sits at (-2, -1) + (1, 1) +
                    // (2, 0) = (1, 0).
                    Vector3 position = leftDown + fullSize / 2.0f;
                    position.x += fullSize.x * columnsIndex;
                    position.y += fullSize.y * rowsIndex;
                    position.z = 0;

                    pieceVisual.SetPosition(position);

                    pieceVisual.SetSprite(sprite);
                    pieceVisual.SetOutlineColor(outlineColor);

                    var minUV = new Vector2(uvSize.x * columnsIndex, uvSize.y * rowsIndex);
                    var maxUV = minUV + uvSize;

                    pieceVisual.SetUVs(new Vector4(minUV.x, minUV.y, maxUV.x, maxUV.y));

                    Sprite leftMask, topMask, rightMask, bottomMask;
                    bool leftType = false, topType = false, rightType = false, bottomType = false;

                    // Border edges use masks[0] with type false. Interior edges reuse the
                    // neighbour's mask with the type inverted, so the two shared sides interlock.
                    if (columnsIndex == 0)
                        leftMask = masks[0];
                    else
                    {
                        leftMask = prevRightMask;
                        leftType = !prevRightType;
                    }

                    // The top row is the last row, because y grows with the row index.
                    if (rowsIndex == rowsCount - 1)
                        topMask = masks[0];
                    else
                    {
                        // Next(1, Count) picks from index 1 upward, so masks[0] stays reserved for
                        // borders. Any interior edge needs at least two masks.
                        topMask = masks[_random.Next(1, masks.Count)];
                        topType = _random.Next(0, 2) == 1;
                    }

                    if (columnsIndex == columnsCount - 1)
                        rightMask = masks[0];
                    else
                    {
                        rightMask = masks[_random.Next(1, masks.Count)];
                        rightType = _random.Next(0, 2) == 1;
                    }

                    if (rowsIndex == 0)
                        bottomMask = masks[0];
                    else
                    {
                        bottomMask = prevMasks[columnsIndex];
                        bottomType = !prevTopTypes[columnsIndex];
                    }

                    // These values must be saved after the choices above so that the next piece in
                    // the row and the piece above can mirror them.
                    prevRightMask = rightMask;
                    prevRightType = rightType;
                    prevMasks[columnsIndex] = topMask;
                    prevTopTypes[columnsIndex] = topType;

                    pieceVisual.SetMasks(leftMask, leftType, topMask, topType, rightMask, rightType, bottomMask,
                        bottomType);
                }
        }
    }
}
