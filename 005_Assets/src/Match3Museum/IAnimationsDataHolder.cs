/*
 * Declares a lookup that returns a float duration for a given string id.
 */
namespace Match3Museum
{
    public interface IAnimationsDataHolder
    {
        float GetAnimationDuration(string id);
    }
}
