/*
 * Runs the win sequence as a command. Do starts a coroutine that disables effects, hides the
 * finalizer panel, waits, prepares the win window and stops the match-3 loop, then fades out the
 * slots. When the slots manager raises SlotsAreHidden, a second coroutine hides the field visuals,
 * shows the win window and finally calls OnDone.
 */
using Common;
using System;
using System.Collections;
using UnityEngine;
using Zenject;

namespace Match3
{
	public class ShowWinWindowCommand : Command
	{
        private readonly IMatch3Finalizer _finalizer;
        private readonly ICoroutine _coroutine;
        private readonly IMatch3LevelManager _levelmanager;
        private readonly ISlotsManager _slotsManager;
        private readonly IGameLoop _gameLoop;
        private readonly IFieldManager _fieldManager;
        private readonly IEffectsManager _effectsManager;
        private readonly Match3Museum.IUIManager _uiManager;
        private readonly IFieldVisual _fieldVisual;

        public ShowWinWindowCommand(
			IMatch3Finalizer finalizer,
			ICoroutine coroutine,
			IMatch3LevelManager levelmanager,
			ISlotsManager slotsManager,
			[Inject(Id = "match3Loop")] IGameLoop gameLoop, 
			IFieldManager fieldManager,
			IEffectsManager effectsManager,
			Match3Museum.IUIManager uiManager,
			IFieldVisual fieldVisual)
		{
            _finalizer = finalizer;
			_coroutine = coroutine;
            _levelmanager = levelmanager;
            _slotsManager = slotsManager;
			_gameLoop = gameLoop;
            _fieldManager = fieldManager;
            // This handler is subscribed at construction and detaches itself on its first call, so
            // it runs at most once.
            _fieldManager.ItemsMoveFinished += OnItemsMoveFinished;
            _effectsManager = effectsManager;
            _uiManager = uiManager;
            _fieldVisual = fieldVisual;
        }

        void OnItemsMoveFinished(object sender, EventArgs e)
        {
            _fieldManager.ItemsMoveFinished -= OnItemsMoveFinished;
        }

        public override void Do()
		{
			_coroutine.StartCoroutine(ShowWinCoroutine());
		}

		private IEnumerator ShowWinCoroutine()
        {
            _effectsManager.Disable();

            _finalizer.HidePanel();
            // WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(1f);

            _finalizer.BeforeShowWinWindow();

            _gameLoop.Stop();

            // Subscribing before the call means the event is caught even if HideSlotsWithFade
            // raises it right away.
            _slotsManager.SlotsAreHidden += OnSlotsAreHidden;
            _slotsManager.HideSlotsWithFade();
		}

        private void OnSlotsAreHidden(object sender, EventArgs e)
        {
            // Detaching first stops a later SlotsAreHidden from starting the hide sequence a
            // second time.
            _slotsManager.SlotsAreHidden -= OnSlotsAreHidden;
            _coroutine.StartCoroutine(HideVisualItemsCoroutine());
        }

        private IEnumerator HideVisualItemsCoroutine()
        {
            _fieldVisual.Hide();

            // Two end-of-frame waits let at least two frames pass after the field is hidden before
            // the window is shown. The same is done before OnDone.
            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            _finalizer.ShowWinWindow();

            yield return new WaitForEndOfFrame();
            yield return new WaitForEndOfFrame();
            OnDone();
        }
	}
}
