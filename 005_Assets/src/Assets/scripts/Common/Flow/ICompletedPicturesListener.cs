/*
 * Exposes one parameterless Initialize call for the completed-pictures listener.
 */
namespace Assets.scripts.Common.Flow
{
    public interface ICompletedPicturesListener
    {
        void Initialize();
    }
}
