/*
 * Toggles the chest mechanics, sets a special-reward chest type and resets target objective
 * progress.
 */
using Match3Museum;

namespace Assets.scripts.Common.Gallery.M3
{
    public interface IGalleryM3ChestMechanics
    {
        void Enable();
        void Disable();
        void SetSpecialReward(GalleryM3ChestTypes specialReward);
        void ResetTargetObjectiveProgress();
    }
}
