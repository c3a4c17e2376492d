/*
 * Declares a boost button view: select and deselect it, show a count given as a string, show or
 * hide an add control, and show a locker.
 */
namespace Match3Museum
{
    public interface IBoostController
    {
        void SelectBoost();
        void DeSelectBoost();
        void SetCountBoosts(string count);
        void ShowAddBoost();
        void HideAddBoost();
        void ShowLocker();
    }
}
