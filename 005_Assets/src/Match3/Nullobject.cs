/*
 * Null-object placeholder whose IsNull always returns true.
 */
namespace Match3
{
    public class NullObject : INullObject
    {
        public bool IsNull()
        {
            return true;
        }
    }
}
