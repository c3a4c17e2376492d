/*
 * Celebration window contract where Init takes reward info and a total progress count. Separate
 * setters update remaining time, progress, caption and content text keys, progress bar sprites and
 * fill angle, and Time exposes an integer time.
 */
namespace Match3Museum
{
    using System.Collections.Generic;
    using UnityEngine;

    public interface IRestorationCelebrationWindow
    {
        int Time { get; }

        void Init(List<CelebrationRewardFullInfo> rewardInfoList, int totalProgress);
        void SetRemainingTime(int time);
        void SetProgress(float progress);
        void SetCaptionTextKey(string key);
        void SetContentTextKey(string key);

        void SetProgressBgSprite(Sprite sprite);
        void SetProgressFillSprite(Sprite sprite);
        void SetFillAmountAngel(float fillAmountAngel);
    }
}
