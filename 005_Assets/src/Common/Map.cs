using UnityEngine;

namespace Common
{
    /// <summary>
    /// Nodes are stored row-major: index = x + y * Width.
    /// </summary>
    public class Map<T> : IMap<T, TypeOfTile> where T : INodeWalkable
    {
        private PathSolver<IMapNode<TypeOfTile>, INodeWalkable> _mapPathSolver;

        //is map (passability to search for the path)
        private IMapNode<TypeOfTile>[] _grid;

        private float _cellWidth;   //  ширина тайла в пикселях
        private float _cellHeight;  //  высота тайла в пикселях

        private int _cellCountX;
        private int _cellCountY;

        private Vector2 _offset;

        private float _pixelsPerUnit = 1.0f;

        #region IMap

        public int Width => _cellCountX;

        public int Height => _cellCountY;

        public CharacterDirection GetDirection(int indexFrom, int indexTo)
        {
            if (IsValidCell(indexFrom) && IsValidCell(indexTo))
            {
                var a = _grid[indexFrom];
                var b = _grid[indexTo];

                return HelpersUtils.GetDirection(a.X, a.Y, b.X, b.Y);
            }

            return CharacterDirection.Undefined;
        }

        /// <summary>
        /// Accepts valid values that are supplied for indexing in the arrays
        /// </summary>
        public bool IsValidCell(int idx)
        {
            // Calling this before Initialize throws instead of returning false.
            if (_grid == null)
                throw new UnityException("grid==null");

            return ((0 <= idx) && (idx < _grid.Length));
        }

        /// <summary>
        /// It's slow giving information
        /// </summary>
        public Vector3 GetVisualPosition(int x, int y)
        {
            // Only the combined index is checked. With 10 columns, (3, 2) is 23, and x = 12, y = 0
            // lands on (2, 1).
            int idx = x + _cellCountX * y;

            return GetVisualPosition(idx);
        }

        /// <summary>
        /// It is desirable to access data via cell index
        /// </summary>
        public Vector3 GetVisualPosition(int index)
        {
            // An out-of-range index returns Vector3.zero.
            if (!IsValidCell(index))
                return Vector3.zero;

            return _grid[index].VisualPosition;
        }

        public void Initialize(int cellWidth, int cellHeight,
                 int cellCountX, int cellCountY,
                 float pixelsPerUnit, Vector2 offset,
                 IMapNode<TypeOfTile>[] nodes)
        {
            _cellWidth = cellWidth;
            _cellHeight = cellHeight;
            // The offset is stored in pixels to match the pixel space used in
            // GetIndexFromVisualPosition.
            _offset = offset * pixelsPerUnit;
            _pixelsPerUnit = pixelsPerUnit;
            _cellCountX = cellCountX;
            _cellCountY = cellCountY;
            // The array is kept by reference, not copied, and is handed to a new solver.
            _grid = nodes;

            // Each call replaces any earlier solver.
            InitSolver();
        }

        /// <summary>
        /// Assigns the value of tp to the cells listed in the passed array
        /// </summary>
        public void UpdatePassability(int[] passed, TypeOfTile tp)
        {
            // Every entry of passed must be a valid cell index.
            if (passed.Length == 0 || _grid.Length == 0)
                return;

            for (int i = 0; i < passed.Length; i++)
            {
                _grid[passed[i]].TypeTile = tp;
            }
        }

        /// <summary>
        ///Assigns the cell specified by the tp parameter. Gets the cell (x, y), which we need to set
        ///Accepts Cartesian coordinates of cell
        /// </summary>
        public void SetPassability(int x, int y, TypeOfTile tp)
        {
            int index = x + y * _cellCountX;

            SetPassability(index, tp);
        }

        /// <summary>
        /// Assigns the cell specified by the tp parameter. Gets a cell (x, y), which we need to set
        /// </summary>
        public void SetPassability(int index, TypeOfTile tp)
        {
            // An invalid index is ignored.
            if (IsValidCell(index))
                _grid[index].TypeTile = tp;
        }

        public PathSolver<IMapNode<TypeOfTile>, INodeWalkable> GetSolver()
        {
            if (_mapPathSolver == null)
                InitSolver();

            return _mapPathSolver;
        }

        public TypeOfTile GetTile(int point)
        {
            // Reads outside the grid return TypeOfTile.empty.
            if (!IsValidCell(point))
                return TypeOfTile.empty;

            return _grid[point].TypeTile;
        }

        public Vector2Int GetIndices(int index)
        {
            // With 10 columns, index 23 gives (3, 2).
            var c = new Vector2Int(index % _cellCountX, index / _cellCountX);

            return c;
        }

        public int GetIndexFromVisualPosition(Vector3 visualPos)
        {
            // The isometric position becomes 2D, is scaled to pixels and has the offset removed.
            var isoPos = (Vector2)HelpersUtils.IsoTo2D((Vector2)visualPos) * _pixelsPerUnit;
            isoPos -= _offset;

            // The int cast truncates toward zero. With 32x16 tiles, pixel (70, 40) gives column 2,
            // row 2, which is index 22 with 10 columns.
            var indX = (int)(isoPos.x / _cellWidth);
            var indY = (int)(isoPos.y / _cellHeight);

            // The result is not range-checked, so pass it through IsValidCell before using it.
            var index = indX + indY * _cellCountX;

            return index;
        }

        private void InitSolver()
        {
            _mapPathSolver = new PathSolver<IMapNode<TypeOfTile>, INodeWalkable>(_grid, _cellCountX, _cellCountY);
        }

        #endregion
    }
}
