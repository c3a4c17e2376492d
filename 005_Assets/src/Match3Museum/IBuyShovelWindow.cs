/*
 * Declares a shovel purchase window that takes its price and count as already formatted strings.
 */
namespace Match3Museum
{
    public interface IBuyShovelWindow
    {
        void SetPrice(string text);
        void SetCount(string text);
    }
}
