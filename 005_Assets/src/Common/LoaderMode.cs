/*
 * Which mode StartLoader is called for: narrative or match-3.
 */
namespace Common
{
    public enum LoaderMode
    {
        Narrative,
        Match3
    }
}
