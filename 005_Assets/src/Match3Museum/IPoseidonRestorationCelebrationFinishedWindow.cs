/*
 * Setters for the finish success flag, the progress bar's fill and background sprites, and the
 * celebration subtype.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface IPoseidonRestorationCelebrationFinishedWindow
    {
        void SetIsFinishSuccess(bool isSuccess);

        void SetProgressFillSprite(Sprite sprite);

        void SetProgressBgSprite(Sprite sprite);

        void SetCelebrationSubType(string subType);
    }
}
