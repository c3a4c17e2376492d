/*
 * Runs a modal popup for adding event currency. Show loads the view prefab on the popup layer,
 * plays its open animation and clears the close flag. The close action and the get-stars action
 * both start one shared coroutine. That coroutine plays the close animation, waits half a second,
 * raises GetStarsClicked only for the get-stars path, and then closes the window if its view still
 * exists. The _startClose flag lets only the first click after each Show start this sequence.
 */
namespace Match3Museum
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Common;
    using LocalizationSystem;
    using UnityEngine;
    using UnityEngine.UI;
    using Match3;
    using DG.Tweening;

    #endregion

    public class AddEventCurrencyWindowController : Window, IAddStarsWindowController
    {
        #region Fields

        private string _prefabName;
        /// <summary>
        /// Set by the first click and checked by both handlers, so later clicks do nothing until
        /// the next Show clears it.
        /// </summary>
        private bool _startClose;

        /// <summary>
        /// Assigned in Show, so a click coroutine can only run after Show has created the view.
        /// </summary>
        private Animator _animator;
        private readonly IAnimationsHashes<TypeOfWindowsAnimations> _animationsHashes;
        private readonly ICoroutine _coroutine;
        private readonly LogicAtomWindow _typeWindow;

        #endregion

        #region Properties

        public override bool IsModal => true;
        public override LogicAtomWindow TypeWindow => _typeWindow;
        /// <summary>
        /// Subclasses may override this to load a prefab other than the one passed to the
        /// constructor.
        /// </summary>
        protected virtual string PrefabName => _prefabName;

        #endregion

        #region Events

        /// <summary>
        /// Raised after the close animation's wait and before Close is called, only on the
        /// get-stars path or through OnGetStarsClicked.
        /// </summary>
        public event EventHandler GetStarsClicked;

        #endregion

        #region Constructors

        public AddEventCurrencyWindowController(LogicAtomWindow type, IAnimationsHashes<TypeOfWindowsAnimations> animationsHashes, ICoroutine coroutine, string prefabName)
        {
            _animationsHashes = animationsHashes;
            _coroutine = coroutine;
            _prefabName = prefabName;
            _typeWindow = type;
        }

        #endregion


        #region Methods

        public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
        {
            base.Show(binder, localizationManager, args);

            AddEventCurrencyWindow view;
            view = CreateView<AddEventCurrencyWindow>(binder, PrefabName, GUILayer.Popups);

            _animator = view.GetComponent<Animator>();
            _animator.Play(_animationsHashes.GetHashByAnimations(TypeOfWindowsAnimations.do_open_stars_window));

            // Clearing the flag lets a window that is shown again accept a click.
            _startClose = false;
        }

        protected override void OnBindAction(UIBinder<EventSources> binder)
        {
            // Both predicates always return true, so every click reaches its handler, and the
            // handlers ignore the int argument.
            binder.BindAction(EventSources.WND_ADD_SNOWFLAKES_CLOSE, (arg1, arg2) => true, OnCloseClick);
            binder.BindAction(EventSources.WND_ADD_SNOWFLAKES_GET_STARS, (arg1, arg2) => true, OnStarsClick);
        }

        private void OnStarsClick(int obj)
        {
            if (_startClose)
            {
                return;
            }

            // The flag is set before the coroutine starts, so a second click during the 0.5 second
            // wait returns early.
            _startClose = true;
            _coroutine.StartCoroutine(WaitAnimationAndCloseWindow(true));
        }


        private void OnCloseClick(int obj)
        {
            if (_startClose)
            {
                return;
            }

            _startClose = true;
            _coroutine.StartCoroutine(WaitAnimationAndCloseWindow());
        }

        private IEnumerator WaitAnimationAndCloseWindow(bool withStarsEvent = false)
        {
            _animator.Play(_animationsHashes.GetHashByAnimations(TypeOfWindowsAnimations.do_close_stars_window));
            // This is a fixed 0.5 second wait and is not read from the animation clip's length.
            yield return new WaitForSeconds(0.5f);

            if (withStarsEvent)
            {
                GetStarsClicked?.Invoke(this, EventArgs.Empty);
            }

            // If the view was destroyed during the wait, Close is skipped, but the stars event has
            // already been raised.
            if (MonoBehaviourExtensions.IsNull(_baseView)) yield break;
            Close(LogicAtomWindowResult.Undefined);
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        /// <summary>
        /// Raises GetStarsClicked at once, with no close animation, no wait and no close-flag
        /// check.
        /// </summary>
        protected virtual void OnGetStarsClicked()
        {
            GetStarsClicked?.Invoke(this, EventArgs.Empty);
        }

        #endregion
    }
}
