/*
 * Exposes one parameterless Initialize call for the completed-floors controller.
 */
namespace Assets.scripts.Common.Gallery.Floors
{
    public interface ICompletedFloorsController
    {
        void Initialize();
    }
}
