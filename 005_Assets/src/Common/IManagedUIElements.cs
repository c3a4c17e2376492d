/*
 * Lets a component register its managed UI elements with an owner window.
 */
namespace Common
{
    public interface IManagedUIElements
    {
        void RegisterManagedUIElements(IWindow owner);
    }
}
