/*
 * Shows and hides a scene object, optionally with effect objects that play during the change, and
 * reports the end through Shown and Hidden. Init stores a coroutine runner and records the current
 * active state. Without a runner, Show and Hide switch the object immediately. With a runner, Show
 * with a wait time enables the show effects, waits, and then activates the object. Hide plays the
 * hide effects for a fixed time before deactivating. IsShown holds the last requested state, so a
 * Hide during the show wait keeps the object inactive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Common;
using Match3;
using UnityEngine;
namespace Assets.scripts.Common.Gallery.Visual {
	public class GalleryInteractiveObjectVisual : MonoBehaviour, IGalleryInteractiveObjectVisual {
		public event EventHandler Shown;
		public event EventHandler Hidden;

		/// <summary>
		/// Wait times at or below this are treated as zero, so Show activates the object at once.
		/// </summary>
		private const float ActivationThreshold = 0.001f;

		[SerializeField] private float _waitTimeBeforeActivation;
		[SerializeField] private string _interactiveName = string.Empty;
		[SerializeField] private List<Transform> _fxWhenHideObject = new List<Transform>();
		[SerializeField] private float _timeWaitFxHide = 1f;
		[SerializeField] private List<Transform> _fxWhenShowObject = new List<Transform>();

		private ICoroutine _coroutine;

		public bool IsShown { get; private set; }

		public string InteractiveName {
			get { return _interactiveName; }
		}

		public Transform Transform {
			get { return transform; }
		}

		public void Init(ICoroutine coroutine) {
			_coroutine = coroutine;
			IsShown = gameObject.activeSelf;
		}

		public void SetEnabled(bool enabledStatus) {
			gameObject.SetActive(enabledStatus);
		}
		
	    public void Show() {
	      IsShown = true;
	      
	      if (_coroutine == null) {
	        gameObject.SetActive(true);
	        OnShown();
	        return;
	      }

	      if (_waitTimeBeforeActivation > ActivationThreshold) {
	        _coroutine.StartCoroutine(ShowWithFx());
	        return;
	      }
	      
	      gameObject.SetActive(true);
	      _fxWhenShowObject.ForEach(x => {
	        x.gameObject.SetActive(true);
	      });
	      OnShown();
	    }

		public void Hide() {
			IsShown = false;

			// An object that is already inactive skips the effects and fires Hidden immediately.
			if (_fxWhenHideObject.Count > 0 && gameObject.activeSelf && _coroutine != null) {
				// Effects need Init to have run, since they use the coroutine runner.
				_coroutine.StartCoroutine(HideWithFx());
			} else {
				gameObject.SetActive(false);
				OnHidden();
			}
		}

		private IEnumerator ShowWithFx() {
			_fxWhenShowObject.ForEach(x => {
				x.gameObject.SetActive(true);
				// For each animator, records every layer's state, updates it by zero time, then
				// plays each layer again at the recorded state and normalized time.
				var animators = x.gameObject.GetComponentsInChildren<Animator>();
				foreach (var animator in animators) {
					var states = new AnimatorStateInfo[animator.layerCount];
					for (int i = 0; i < animator.layerCount; i++) {
						states[i] = animator.GetCurrentAnimatorStateInfo(i);	
					}
					animator.Update(0f);
					for (int i = 0; i < animator.layerCount; i++) {
						animator.Play(states[i].fullPathHash, i, states[i].normalizedTime);	
					}
				}
			});

			yield return new WaitForSeconds(_waitTimeBeforeActivation);

			// The object may be destroyed or hidden during the wait; Shown still fires so listeners
			// are not left waiting.
			if (this.IsNull()) {
				OnShown();
			} else if (!IsShown) {
				// Hidden during the wait: only the show effects are turned off, and the object
				// stays as Hide left it.
				_fxWhenShowObject.ForEach(x => { x.gameObject.SetActive(false); });
				OnShown();
			} else {
				gameObject.SetActive(true);
				_fxWhenShowObject.ForEach(x => { x.gameObject.SetActive(false); });
				OnShown();
			}
		}

		private IEnumerator HideWithFx() {
			_fxWhenHideObject.ForEach(x => { x.gameObject.SetActive(true); });
			yield return new WaitForSeconds(_timeWaitFxHide);
			gameObject.SetActive(false);
			OnHidden();
		}

		protected virtual void OnShown() {
			EventHandler handler = Shown;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}

		protected virtual void OnHidden() {
			EventHandler handler = Hidden;
			if (handler != null) {
				handler(this, EventArgs.Empty);
			}
		}
	}
}
