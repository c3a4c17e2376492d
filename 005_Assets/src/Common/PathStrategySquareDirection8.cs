/*
 * Gives the path search an eight-way neighbour rule on a grid stored row by row, where cell (x, y)
 * is at index x + Width * y. Slots 0 to 3 hold left, right, below and above, the same as the
 * four-way strategy. Slots 4 to 7 hold the diagonals (x+1, y+1), (x-1, y+1), (x-1, y-1) and (x+1,
 * y-1). Any neighbour outside the grid is stored as null, so a corner cell gets three non-null
 * entries. GetNodesArray returns an eight-slot buffer, which every call fully overwrites.
 * AlwaysFindPath is a public property that always returns false.
 */
using System;

namespace Common
{
    public class PathStrategySquareDirection8 : IPathStrategy
    {
        public PathStrategySquareDirection8()
        {
        }

        public Double Heuristic(int inStart_X, int inStart_Y, int inEnd_X, int inEnd_Y)
        {
            // With the formula fixed at 0, the estimate is eight times the straight-line distance.
            // For example, dx = 3 and dy = 4 give 8 * 5 = 40.
            int inHeuristicFormula = 0;
            int dx = Math.Abs(inStart_X - inEnd_X);
            int dy = Math.Abs(inStart_Y - inEnd_Y);
            if (inHeuristicFormula == 0)
                return 8.0 * Math.Sqrt((Double)(dx * dx + dy * dy));
            if (inHeuristicFormula == 1)
                return (Double)(dx * dx + dy * dy);
            if (inHeuristicFormula == 2)
                return (Double)(Math.Min(dx, dy));
            if (inHeuristicFormula == 3)
                return (Double)(dx * dy + (dx + dy));
            return (double)(Math.Abs(inStart_X - inEnd_X) + Math.Abs(inStart_Y - inEnd_Y));
        }

        public Boolean Randomize { get; set; }

        public Boolean AlwaysFindPath
        {
            get
            {
                return false;
            }
        }

        public T[] GetNodesArray<T>() where T : class
        {
            return new T[8];
        }

        /// <summary>
        /// A diagonal slot is filled only when both of its coordinate bounds hold; for example,
        /// slot 4 needs x &lt; Width - 1 and y &lt; Height - 1.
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

            //5 SE
            if ((y < Height - 1) && (x < Width - 1))
                inNeighbors[4] = m_SearchSpace[(x + 1) + Width * (y + 1)];
            else
                inNeighbors[4] = null;

            //6 SW
            if ((y < Height - 1) && (x > 0))
                inNeighbors[5] = m_SearchSpace[(x - 1) + Width * (y + 1)];
            else
                inNeighbors[5] = null;

            //7 NW
            if ((y > 0) && (x > 0))
                inNeighbors[6] = m_SearchSpace[(x - 1) + Width * (y - 1)];
            else
                inNeighbors[6] = null;

            //8 NE
            if ((y > 0) && (x < Width - 1))
                inNeighbors[7] = m_SearchSpace[(x + 1) + Width * (y - 1)];
            else
                inNeighbors[7] = null;
        }
    }
}
