/*
 * Declares no members at all; implementing types are only named by it.
 */
namespace Match3Museum
{
    public interface IGhostsManager
    {
    }
}
