/*
 * Declares an empty interface with no members.
 */
namespace Match3
{
    public interface IFlowNavigation
    {
    }
}
