/*
 * Exposes one parameterless Initialize call for the finished-tutorials listener.
 */
namespace Assets.scripts.Common.Scenarios.Tutorial
{
    public interface IFinishedTutorialsListener
    {
        void Initialize();
    }
}
