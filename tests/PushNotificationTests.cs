using UnityEngine;
using Xunit;

namespace Match3Museum.Tests
{
    public class PushNotificationTests : IClassFixture<ServerFixture>
    {
        [Fact]
        public void GoingToTheBackgroundSchedulesTheReminderAndResumingDoesNot()
        {
            Game.Start(Game.NewSaveFolder());
            // Compared against the count before, since earlier notifications may already be in the
            // list.
            var sent = LocalNotification.Sent.Count;

            EngineLoop.ApplicationPause(true);

            Assert.Equal(sent + 1, LocalNotification.Sent.Count);
            var reminder = LocalNotification.Sent[sent];
            Assert.Equal(0, reminder.Id);
            Assert.Equal(5, reminder.Delay);
            Assert.Equal("notification_alert_body", reminder.Message);

            // Resuming must not schedule another reminder.
            EngineLoop.ApplicationPause(false);

            Assert.Equal(sent + 1, LocalNotification.Sent.Count);
        }
    }
}
