using UnityEngine;

namespace Common
{
    /// <summary>
    /// A window's view: it hands its interactive elements to the binder and its pointable elements
    /// to the window. Root views close with their window.
    /// </summary>
    public abstract class BaseView : MonoBehaviour, IInteractiveUIElements, IManagedUIElements
    {
        public virtual bool IsRootView { get { return true; } }

        public virtual bool IsDestroyable { get { return true; } }

        public abstract void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0);

        public abstract void RegisterManagedUIElements(IWindow owner);

        public virtual void RegisterManagedUIElements(IWindow owner, int id)
        {
            RegisterManagedUIElements(owner);
        }

        public void CloseView()
        {
            if (IsDestroyable)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
