// Stand-in for SpatialAStar<,> (the generic A* path finder over a node grid that the game's PathSolver derives from; outside code, not rebuilt): a small working A* with four neighbours and unit steps; a node is entered when it says it is walkable from the cell it is entered from.
using System;
using System.Collections.Generic;
using Common;
using UnityEngine;

public class SpatialAStar<TPathNode, TUserContext>
    where TPathNode : IPathNode<TUserContext>
    where TUserContext : INodeWalkable
{
    private readonly TPathNode[] _grid;
    private readonly int _width;
    private readonly int _height;

    public SpatialAStar(TPathNode[] inGrid, int width, int height)
    {
        _grid = inGrid;
        _width = width;
        _height = height;
    }

    /// <summary>The nodes from start to end, both included, or null when no path leads there.</summary>
    public LinkedList<TPathNode> Search(Vector2Int start, Vector2Int end, TUserContext context)
    {
        int startIndex = start.x + start.y * _width, endIndex = end.x + end.y * _width;
        var cameFrom = new Dictionary<int, int> { { startIndex, -1 } };
        var cost = new Dictionary<int, int> { { startIndex, 0 } };
        var open = new PriorityQueue<int, int>();
        open.Enqueue(startIndex, 0);
        while (open.TryDequeue(out var current, out _))
        {
            if (current == endIndex)
            {
                var path = new LinkedList<TPathNode>();
                for (var i = current; i >= 0; i = cameFrom[i])
                {
                    path.AddFirst(_grid[i]);
                }
                return path;
            }
            int x = current % _width, y = current / _width;
            foreach (var (nx, ny) in new[] { (x + 1, y), (x - 1, y), (x, y + 1), (x, y - 1) })
            {
                var next = nx + ny * _width;
                if (nx < 0 || ny < 0 || nx >= _width || ny >= _height || !_grid[next].IsWalkable(x, y, current, context))
                {
                    continue;
                }
                var nextCost = cost[current] + 1;
                if (cost.TryGetValue(next, out var known) && known <= nextCost)
                {
                    continue;
                }
                cost[next] = nextCost;
                cameFrom[next] = current;
                open.Enqueue(next, nextCost + Math.Abs(end.x - nx) + Math.Abs(end.y - ny));
            }
        }
        return null;
    }
}
