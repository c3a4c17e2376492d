/*
 * Selects an event's start or end time; StartTime is the zero default.
 */
namespace Match3Museum
{
    public enum EventTimeTypes
    {
        StartTime,
        EndTime
    }
}
