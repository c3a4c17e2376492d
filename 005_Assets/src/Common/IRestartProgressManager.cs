/*
 * Single entry point that checks progress for a needed restart.
 */
namespace Common
{
    public interface IRestartProgressManager
    {
        void CheckProgressForNeededRestart();
    }
}
