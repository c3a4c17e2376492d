/*
 * Declares an analytics back end with a single Init entry point.
 */
namespace Match3Museum
{
    public interface IConcreteAnalytics
    {
        void Init();
    }
}
