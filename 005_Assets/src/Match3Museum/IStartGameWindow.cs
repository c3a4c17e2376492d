/*
 * Start window contract: an Init call plus visibility and interactivity for the FB button.
 */
namespace Match3Museum
{
    public interface IStartGameWindow
    {
        void Init();
        void TuneFBButton(bool show, bool interactive);
    }
}
