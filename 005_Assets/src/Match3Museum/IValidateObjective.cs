/*
 * Checks whether a given objective's task can be done, returning a bool.
 */
namespace Match3Museum
{
    public interface IValidateObjective
    {
        bool IsPossibleDoTask(IObjective objective);
    }
}
