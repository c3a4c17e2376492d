/*
 * A path strategy for a grid where each step moves to the next row: a cell has up to three
 * neighbors in row y+1, at x-1, x+1 and x, so the node array has three slots.
 */
using System;
using Common;

namespace Common
{
public class PathStrategySquareDirectionMatch3 : IPathStrategy
{
    public bool Randomize { get; set; }
    public bool AlwaysFindPath { get { return true; } }
    public PathStrategySquareDirectionMatch3()
    {
    }
	public double Heuristic(int inStart_X, int inStart_Y, int inEnd_X, int inEnd_Y)
	{
		int constant = 0;
		int dx = Math.Abs(inStart_X - inEnd_X);
		int dy = Math.Abs(inStart_Y - inEnd_Y);
		
		// constant is 0, so the first branch runs and gives straight-line distance: from (0,0) to
		// (3,4) the result is sqrt(9+16)=5.
		if (constant == 0)
			return Math.Sqrt((double)(dx * dx + dy * dy));
		else if (constant == 1)
			return (dx * dx + dy * dy);
		else if (constant == 2)
			return (Math.Min(dx, dy));
		else if (constant == 3)
			return (double)(dx * dy + (dx + dy));
		else if (constant == 4)
		{	
			float D2 = 1;
			float D = 3;
			return (D2 * (dx + dy) + (D - 2 * D2) * Math.Min(dx, dy));		
		}
		else
			return (Math.Abs(inStart_X - inEnd_X) + Math.Abs(inStart_Y - inEnd_Y));
	}

	public T[] GetNodesArray<T>() 
		where T : class
	{
		return new T[3];
	}
	
	/// <summary>
	/// The search space is row-major, index x + Width*y; with Width 4 at (1,0) the slots get
	/// indices 4, 6 and 5, and a slot off the grid or from the last row is set to null.
	/// </summary>
	public void FillNeigbors<T>(int x, int y, int Width, int Height, T[] m_SearchSpace, T[] inNeighbors) 
		where T : class
	{	
		if(x > 0 && y < (Height-1))
		{
			inNeighbors[0] = (T)m_SearchSpace[(x-1) + Width * (y+1)];
		}
		else 
		{
			inNeighbors[0] = default(T);
		}
		
		if(x < (Width-1) && y < (Height-1))
		{
			inNeighbors[1] = (T)m_SearchSpace[(x+1)  + Width * (y+1)];
		}
		else
		{
			inNeighbors[1] = default(T);
		}
		
		if(x >= 0 && y < (Height-1))
		{
			inNeighbors[2] = (T)m_SearchSpace[x  + Width * (y+1)];
		}
		else
		{
			inNeighbors[2] = default(T);
		}
	}    
}
}
