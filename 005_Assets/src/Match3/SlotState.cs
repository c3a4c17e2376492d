/*
 * States a slot can be in; only Normal exists.
 */
namespace Match3
{
    public enum SlotState
    {
        Normal
    }
}
