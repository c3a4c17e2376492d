/*
 * Fixes SpatialAStar to the given node and context types and hands it the grid, width and height
 * unchanged.
 */
namespace Common
{
    public class PathSolver<TPathNode, TUserContext> : SpatialAStar<TPathNode, TUserContext>
        where TPathNode : IPathNode<TUserContext>
        where TUserContext : INodeWalkable
    {
        public PathSolver(TPathNode[] inGrid, int width, int height) : base(inGrid, width, height)
        {
        }
    }
}
