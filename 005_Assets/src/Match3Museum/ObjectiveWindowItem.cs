using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// One task of the objective window: its text, the price of its current stage and its "do
    /// task" button, bound and registered under the task's index.
    /// </summary>
    public class ObjectiveWindowItem : BaseView
    {
        [SerializeField] private TextMeshProUGUI _description;
        [SerializeField] private TextMeshProUGUI _price;
        [SerializeField] private Button _doTaskButton;

        public override bool IsRootView => false;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.OBJECTIVE_WND_DOTASK, new ButtonEventSource(_doTaskButton), id);
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public override void RegisterManagedUIElements(IWindow owner, int id)
        {
            owner.RegisterManagedUIElement(EventSources.OBJECTIVE_WND_ITEM, transform, id);
            owner.RegisterManagedUIElement(EventSources.OBJECTIVE_WND_DOTASK, _doTaskButton.transform, id);
        }

        public void Set(string description, int price)
        {
            _description.text = description;
            _price.text = price.ToString();
        }
    }
}
