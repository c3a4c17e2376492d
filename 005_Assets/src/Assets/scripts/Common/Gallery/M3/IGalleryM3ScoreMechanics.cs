/*
 * Exposes Enable and Disable switches for the gallery score mechanics.
 */
namespace Assets.scripts.Common.Gallery.M3
{
    public interface IGalleryM3ScoreMechanics
    {
        void Enable();
        void Disable();
    }
}
