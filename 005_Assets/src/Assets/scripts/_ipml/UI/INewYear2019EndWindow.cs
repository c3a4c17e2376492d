/*
 * An event end window that is told whether the result is a win.
 */
namespace Assets.scripts._ipml.UI
{
    public interface INewYear2019EndWindow
    {
        void SetWin(bool win);
    }
}
