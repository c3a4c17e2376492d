/*
 * An empty interface; implementers gain only this type, no members.
 */
namespace Match3Museum
{
    public interface IGameCamera
    {
    }
}
