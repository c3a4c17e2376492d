/*
 * View for the snowflake multiplier popup. It gives its OK and close buttons to the binder as
 * event sources. Its controller then fills two text fields: one with a time-left description and
 * one with the multiplier.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.scripts._ipml.UI.NewYear2019
{
    public class NewYear2019SnowflakesMultiplierWindow : global::Common.BaseView, INewYear2019SnowflakesMultiplierWindow
    {
        [SerializeField] private Button _okButton;

        [SerializeField] private Button _closeButton;

        [SerializeField] private TextMeshProUGUI _text;

        [SerializeField] private TextMeshProUGUI _descriptionText;

        public override void BindInteractiveUIElements(global::Common.IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_NEWYEAR2019_EVENT_MULTIPLIER_WINDOW_OK,
                new global::Common.ButtonEventSource(_okButton));
            binder.BindSource(EventSources.WND_NEWYEAR2019_EVENT_MULTIPLIER_WINDOW_CLOSE,
                new global::Common.ButtonEventSource(_closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {

        }

        public void SetTimeLeftInfo(string text)
        {
            _descriptionText.text = text;
        }

        public void SetMultiplier(int multiplier)
        {
            // Puts an x in front of the value, so a multiplier of 3 shows as "x3".
            _text.text = "x" + multiplier;
        }
    }
}
