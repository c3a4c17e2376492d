/*
 * Exposes one parameterless Initialize call for the gallery flow controller.
 */
namespace Assets.scripts.Common.Gallery.Flow
{
    public interface IGalleryFlowController
    {
        void Initialize();
    }
}
