/*
 * Visitor kinds and the common, male or female idle animation variants.
 */
namespace Common
{
    public enum IdleAnimationType
    {
        Common,
        Male,
        Female,
    }

    public enum VisitorType
    {
        Visitor,
        Passerby,
        Cat
    }
}
