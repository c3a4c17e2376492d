/*
 * Empty marker interface with no members; implementers gain no obligations.
 */
namespace Match3Museum
{
    public interface IUpgradesOwner
    {
    }
}
