/*
 * Kinds of objects a slot can carry; only Cupid is defined.
 */
namespace Match3
{
    public enum SlotObjectType
    {
        Cupid
    }
}
