/*
 * An immutable record of a source, a location and an optional event name; EventName stays null
 * when it is omitted.
 */
namespace Match3Museum
{
    public class SoftItemMetadata
    {
        public SoftItemMetadata(string source, string location, string eventName = null)
        {
            Source = source;
            Location = location;
            EventName = eventName;
        }

        public string Source { get; private set; }
        public string Location { get; private set; }
        public string EventName { get; private set; }
    }
}
