/*
 * Holds the data for one celebration: a tag, a celebration type, a name key, a main image name and
 * a time function. All of it is set once in the constructor, because every property has a private
 * setter.
 */
using System;

namespace Assets.scripts.Common.Reminder {
    public class CelebrationReminderInfo {
        public CelebrationReminderInfo(global::Common.Tag tag,
            Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType,
            string celebrationNameKey,
            string mainImage,
            Func<float> timeFunc
        ) {
            Tag = tag;
            CelebrationType = celebrationType;
            CelebrationNameKey = celebrationNameKey;
            MainImageName = mainImage;
            TimeToFinishInSeconds = timeFunc;
        }

        public global::Common.Tag Tag { get; private set; }
        public Assets.External.Match3.scripts._api.Celebrations.CelebrationType CelebrationType { get; private set; }

        public string CelebrationNameKey { get; private set; }
        public string MainImageName { get; private set; }

        /// <summary>
        /// This is kept as a delegate, not a number, so each call returns the time as it stands at
        /// that moment.
        /// </summary>
        public Func<float> TimeToFinishInSeconds { get; private set; }
    }
}
