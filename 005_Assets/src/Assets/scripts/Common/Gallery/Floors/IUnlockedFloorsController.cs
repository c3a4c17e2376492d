/*
 * Exposes one parameterless Initialize call for the unlocked-floors controller.
 */
namespace Assets.scripts.Common.Gallery.Floors
{
    public interface IUnlockedFloorsController
    {
        void Initialize();
    }
}
