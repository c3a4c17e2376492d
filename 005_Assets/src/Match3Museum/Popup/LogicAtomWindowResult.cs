/*
 * Result a window closes with; Undefined is its only value.
 */
namespace Match3Museum.Popup
{
    public enum LogicAtomWindowResult
    {
        Undefined
    }
}
