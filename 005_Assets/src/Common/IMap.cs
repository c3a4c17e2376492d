/*
 * Defines a grid map for path finding. Each IMapNode carries integer X and Y, a flat Index, a
 * visual position and a settable tile value of a struct type. IMap is set up from cell sizes, cell
 * counts, pixels per unit, an offset and the node array. It converts between flat indices, x/y
 * cells and visual positions, changes tile passability, and gives a PathSolver over its nodes.
 */
using UnityEngine;

namespace Common
{
    /// <summary>
    /// LogicAtom must be a struct, so a tile is a value type such as an enum.
    /// </summary>
    public interface IMapNode<LogicAtom> : IPathNode<INodeWalkable> where LogicAtom : struct
    {
        int X { get; }
        int Y { get; }
        int Index { get; }

        Vector3 VisualPosition { get; }

        LogicAtom TypeTile { get; set; }
    }

    public interface IMap<T, LogicAtomTile> where T : INodeWalkable where LogicAtomTile : struct
    {
        int Width { get; }

        int Height { get; }

        void Initialize(int cellWidth,
            int cellHeight,
            int cellCountX,
            int cellCountY,
            float pixelsPerUnit,
            Vector2 offset,
            IMapNode<LogicAtomTile>[] nodes);

        PathSolver<IMapNode<LogicAtomTile>, INodeWalkable> GetSolver();

        Vector3 GetVisualPosition(int spawnIndex);

        Vector3 GetVisualPosition(int x, int y);

        int GetIndexFromVisualPosition(Vector3 localPosition);

        CharacterDirection GetDirection(int positionIndex, int index);

        void SetPassability(int index, LogicAtomTile tp);

        void SetPassability(int x, int y, LogicAtomTile tp);

        void UpdatePassability(int[] passed, LogicAtomTile tp);

        LogicAtomTile GetTile(int point);

        Vector2Int GetIndices(int index);
    }
}
