/*
 * Declares one Handle action with no inputs and no result.
 */
namespace Match3
{
    public interface IShufflesHandler
    {
        void Handle();
    }
}
