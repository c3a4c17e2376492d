/*
 * Drives one event's button. A view is attached and detached from outside. While the button is
 * shown, it follows the game loop tick and writes the event's remaining time into the view.
 * Binding registers the view's button as the event source, along with an action that opens the
 * window. Ticks write nothing until both a view and a celebration are set.
 */
using System;
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Assets.scripts.Common.States;
using Common;

namespace Match3Museum
{
    /// <summary>
    /// An event's HUD button: shown with its event's time left, a click opens the event's window.
    /// </summary>
    public class DefaultCelebrationButtonController : ICelebrationButtonController
    {
        private readonly IGameLoop _gameLoop;
        private readonly IUIManager _uiManager;
        private readonly EventSources _eventSources;
        private readonly LogicAtomWindow _window;
        /// <summary>
        /// This is given the source and id as text, and it is passed to the binder together with
        /// the open action.
        /// </summary>
        private readonly Func<string, string, bool> _buttonsLocked;
        private readonly IImprovedCelebrationsManager _celebrationsManager;
        private IImprovedCelebration _celebration;

        /// <summary>
        /// This constructor leaves the UI manager, event sources and window unset, yet the base
        /// EventSources and OpenPopup read them.
        /// </summary>
        protected DefaultCelebrationButtonController(IGameLoop gameLoop, Func<string, string, bool> buttonsLocked,
            IImprovedCelebrationsManager celebrationsManager, CelebrationType celebrationType)
        {
            _gameLoop = gameLoop;
            _buttonsLocked = buttonsLocked;
            _celebrationsManager = celebrationsManager;
            CelebrationType = celebrationType;
        }

        public DefaultCelebrationButtonController(IGameLoop gameLoop, Func<string, string, bool> buttonsLocked, IUIManager uiManager,
            IImprovedCelebrationsManager celebrationsManager, CelebrationType celebrationType, EventSources eventSources, LogicAtomWindow window)
            : this(gameLoop, buttonsLocked, celebrationsManager, celebrationType)
        {
            _uiManager = uiManager;
            _eventSources = eventSources;
            _window = window;
        }

        public CelebrationType CelebrationType { get; private set; }

        public virtual EventSources EventSources => _eventSources;

        protected IEventUI View { get; private set; }

        protected virtual void OpenPopup()
        {
            _uiManager.CreateWindow(_window);
        }

        public void SetCelebration(IImprovedCelebration celebration)
        {
            _celebration = celebration;
        }

        public virtual void AttachView(IEventUI view)
        {
            View = view;
        }

        public void DetachView()
        {
            View = null;
        }

        public virtual void ShowButton()
        {
            if (View == null)
            {
                return;
            }
            View.Show();
            // Removing before adding keeps repeated ShowButton calls from subscribing twice. The
            // direct call below fills the time straight away instead of waiting for the first
            // tick.
            _gameLoop.Tick -= HandleTick;
            _gameLoop.Tick += HandleTick;
            HandleTick(this, EventArgs.Empty);
        }

        public void HideButton()
        {
            _gameLoop.Tick -= HandleTick;
            // The tick is dropped even when no view is attached.
            View?.Hide();
        }

        public void PostBindActions(UIBinder<EventSources> binder, Dictionary<EventSources, int> dictionary)
        {
            if (View != null)
            {
                // The source is bound only when a view exists, but the action is bound either way.
                binder.BindSource(EventSources, new ButtonEventSource(View.Button));
            }
            binder.BindAction(EventSources, (source, id) => _buttonsLocked(source.ToString(), id.ToString()), id => OpenPopup());
        }

        public void UnbindActions(UIBinder<EventSources> binder)
        {
            binder.Release(EventSources);
        }

        private void HandleTick(object sender, EventArgs e)
        {
            if (View != null && _celebration != null)
            {
                // TimeLeft is taken as seconds, so 3725 becomes a span of 1 hour, 2 minutes and 5
                // seconds before formatting.
                View.SetTimeLeft(Utils.GetSpanString(TimeSpan.FromSeconds(_celebrationsManager.GetCelebrationTimer(_celebration).TimeLeft)));
            }
        }
    }
}
