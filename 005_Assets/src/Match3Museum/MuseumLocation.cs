/*
 * Names that the ghost points' object names are parsed into.
 */
namespace Match3Museum
{
    public enum MuseumLocation
    {
        egypt,
        greece
    }
}
