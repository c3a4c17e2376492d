/*
 * Pairs one notification's settings with a replaceable checks storage and the time it was last
 * shown, and takes its readiness only from that storage's IsPassed flag.
 */
using System;

namespace Match3Museum
{
    public class NotificationConfigItem : INotificationConfigItem
    {
        public NotificationConfigItem(NotificationSettings notificationSettings, IBaseChecksStorage checksStorage, DateTime lastShowDateTime)
        {
            NotificationSettings = notificationSettings;
            ChecksStorage = checksStorage;
            LastShowDateTime = lastShowDateTime;
        }
        
        /// <summary>
        /// Starts LastShowDateTime at DateTime.MinValue, the earliest DateTime value.
        /// </summary>
        public NotificationConfigItem(NotificationSettings notificationSettings, IBaseChecksStorage checksStorage)
            : this(notificationSettings, checksStorage, DateTime.MinValue){}

        public NotificationSettings NotificationSettings { get; private set; }
        public IBaseChecksStorage ChecksStorage { get; private set; }
        public DateTime LastShowDateTime { get; private set; }

        public bool AllChecksPassed()
        {
            return ChecksStorage.IsPassed;
        }

        /// <summary>
        /// Ticks are DateTime ticks (100-nanosecond intervals from 0001-01-01), so a value outside
        /// DateTime's range throws ArgumentOutOfRangeException.
        /// </summary>
        public void SetNotificationTime(long ticks)
        {
            LastShowDateTime = new DateTime(ticks);
        }

        public void ReplaceChecksStorage(IBaseChecksStorage checksStorage)
        {
            ChecksStorage = checksStorage;
        }
    }
}
