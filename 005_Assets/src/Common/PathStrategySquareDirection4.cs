/*
 * Gives the path search a four-way neighbour rule on a grid stored row by row, where cell (x, y)
 * is at index x + Width * y. FillNeigbors writes slots 0 to 3 as left, right, below and above, and
 * puts null in any slot that would fall outside the grid. Because every slot is written on each
 * call, the four-slot buffer from GetNodesArray can be reused. AlwaysFindPath is implemented
 * explicitly and always returns false.
 */
using System;

namespace Common
{
    public class PathStrategySquareDirection4 : IPathStrategy
    {
        public PathStrategySquareDirection4()
        {
        }

        public Double Heuristic(int inStart_X, int inStart_Y, int inEnd_X, int inEnd_Y)
        {
            // With the formula fixed at 2, the result is min(dx, dy). For example, (0,0) to (3,5)
            // gives dx = 3 and dy = 5, so the result is 3.
            int inHeuristicFormula = 2;
            int dx = Math.Abs(inStart_X - inEnd_X);
            int dy = Math.Abs(inStart_Y - inEnd_Y);
            if (inHeuristicFormula == 0)
                return Math.Sqrt((Double)(dx * dx + dy * dy));
            if (inHeuristicFormula == 1)
                return (Double)(dx * dx + dy * dy);
            if (inHeuristicFormula == 2)
                return (Double)(Math.Min(dx, dy));
            if (inHeuristicFormula == 3)
                return (Double)(dx * dy + (dx + dy));
            if (inHeuristicFormula == 4)
            {
                float D = 1;
                float D2 = 3;
                return (Double)(D * (dx + dy) + (D2 - 2 * D) * Math.Min(dx, dy));
            }
            return (double)(Math.Abs(inStart_X - inEnd_X) + Math.Abs(inStart_Y - inEnd_Y));
        }

        public Boolean Randomize { get; set; }

        bool IPathStrategy.AlwaysFindPath
        {
            get { return false; }
        }

        public T[] GetNodesArray<T>() where T : class

        {
            return new T[4];
        }

        /// <summary>
        /// The buffer must hold at least four slots and Width * Height must fit m_SearchSpace, or
        /// the indexing throws.
        /// </summary>
        public void FillNeigbors<T>(int x, int y, int Width, int Height, T[] m_SearchSpace, T[] inNeighbors) where T : class
        {
            // 1 left
            if (x > 0)
                inNeighbors[0] = m_SearchSpace[(x - 1) + Width * (y)];
            else
                inNeighbors[0] = null;

            // 2 right
            if (x < Width - 1)
                inNeighbors[1] = m_SearchSpace[(x + 1) + Width * (y)];
            else
                inNeighbors[1] = null;

            //3 under
            if (y > 0)
                inNeighbors[2] = m_SearchSpace[(x) + Width * (y - 1)];
            else
                inNeighbors[2] = null;


            //4 above (not "up" because GUI's up is in the Y+ direction
            if (y < Height - 1)
                inNeighbors[3] = m_SearchSpace[(x) + Width * (y + 1)];
            else
                inNeighbors[3] = null;
        }
    }
}
