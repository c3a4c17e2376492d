/*
 * Holds the flowchart entry name telling whether the dino event is active.
 */
namespace Common.Celebrations
{
    public static class StoryActiveFlowchartEntries
    {
        public const string IsDinoEventActiveEntry = "is_dino_event_active";
    }
}
