/*
 * Declares an end window that is told whether the result was a win.
 */
namespace Match3Museum
{
    public interface IHalloweenEndWindow
    {
        void SetWin(bool win);
    }
}
