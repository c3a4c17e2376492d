/*
 * A path node that answers walkability from a source cell using a context and describes itself for
 * debugging.
 */
namespace Common
{
    public interface IPathNode<TUserContext> where TUserContext : INodeWalkable
    {
        bool IsWalkable(int xFrom, int yFrom, int currentIndex, TUserContext inContext);

        string DebugNode();
    }
}
