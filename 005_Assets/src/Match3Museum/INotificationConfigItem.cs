/*
 * One notification's settings with its checks storage, last show time and combined check result.
 */
using System;

namespace Match3Museum
{
    public interface INotificationConfigItem
    {
        NotificationSettings NotificationSettings { get; }
        IBaseChecksStorage ChecksStorage { get; }
        DateTime LastShowDateTime { get; }

        bool AllChecksPassed();
    }
}
