/*
 * Contract with one method, Crash, that triggers a crash.
 */
namespace FabricCrashlytics
{
    public interface ICrashlyticsManager
    {
        void Crash();
    }
}
