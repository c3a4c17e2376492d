/*
 * Returns the next slot from a slot by x and y offsets, and flags teleports.
 */
namespace Match3
{
    public interface IPathModifier
    {
        ISlot GetNextSlot(ISlot slot, int xOffset, int yOffset, out bool isTeleport);
    }
}
