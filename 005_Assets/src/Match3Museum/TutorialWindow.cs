/*
 * Draws a tutorial step: SetText fills the text and moves its panel, and SetArrow shows or hides
 * the arrow, places it and turns it. The close button is bound to the WND_TUTORIAL_BTN_CLOSE
 * source so the binder's handlers receive it. Taps on the tap area skip the binder and are raised
 * as the Tapped event.
 */
using System;
using Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Match3Museum
{
    /// <summary>
    /// The tutorial window's view: the step's text on its panel, the arrow, the close button and
    /// the screen a tap lands on.
    /// </summary>
    public class TutorialWindow : BaseView
    {
        [SerializeField] private TextMeshProUGUI _text;
        [SerializeField] private Transform _panel;
        [SerializeField] private Transform _arrow;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _tapArea;

        public event Action Tapped;

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
            binder.BindSource(EventSources.WND_TUTORIAL_BTN_CLOSE, new ButtonEventSource(_closeButton));
            // The null-conditional call means a tap with no listener does nothing.
            _tapArea.onClick.AddListener(() => Tapped?.Invoke());
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        public void SetText(string text, Vector3 panelPosition)
        {
            _text.text = text;
            // The panel is placed in local space, relative to its parent. The arrow below is
            // placed at a world position.
            _panel.localPosition = panelPosition;
        }

        public void SetArrow(bool visible, Vector3 position, float angle)
        {
            _arrow.gameObject.SetActive(visible);
            _arrow.position = position;
            // Only the Z rotation is set, so angle turns the arrow in the screen plane, in
            // degrees.
            _arrow.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
