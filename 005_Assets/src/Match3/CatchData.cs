/*
 * Wraps one ISlot reference in a mutable class with a public field.
 */
namespace Match3
{
    public class CatchData
    {
        public ISlot slot;
    }
}
