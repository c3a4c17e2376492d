/*
 * Holds the text key of the Jurassic hall popup header.
 */
namespace Common.Celebrations
{
    public static class GuiEventReminderPopupKeys
    {
        public const string JurassicHallEventPopupHeader = "jurassic_hall_event_popup_header";
    }
}
