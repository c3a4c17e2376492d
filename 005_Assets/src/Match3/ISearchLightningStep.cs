/*
 * Returns a slot found for a lightning step that starts from a given slot.
 */
namespace Match3
{
    public interface ISearchLightningStep
    {
        ISlot Find(ISlot from);
    }
}
