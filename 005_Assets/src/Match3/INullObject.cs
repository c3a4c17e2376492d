/*
 * Lets an object report through IsNull whether it acts as a null object.
 */
namespace Match3
{
    public interface INullObject
    {
        bool IsNull();
    }
}
