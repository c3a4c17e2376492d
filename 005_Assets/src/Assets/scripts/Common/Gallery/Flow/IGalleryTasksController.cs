/*
 * Exposes one parameterless Initialize call for the gallery tasks controller.
 */
namespace Assets.scripts.Common.Gallery.Flow
{
    public interface IGalleryTasksController
    {
        void Initialize();
    }
}
