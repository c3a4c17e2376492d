/*
 * Shows a popup that lists found rewards and tells its owner when it has closed. The owner sets a
 * localized description and hands over reward objects, which start the opening animation. The
 * owner then calls PlayCloseAnimation, and the animation event at the end of that clip raises
 * Close. The close button is exposed only as a bound event source, so the controller decides when
 * to close.
 */
using System;
using System.Collections.Generic;
using LocalizationSystem;
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
	public class FoundArtifactsWindow : BaseView, IFoundArtifactsWindow
	{
	    #region Fields

	    [SerializeField] private Button _closeButton;
		[SerializeField] private ComponentLocalizator _descriptionLabel;
		[SerializeField] private Transform _rewardsParent;
		[SerializeField] private Animator _animator;

        #endregion

        #region IFoundArtifactsWindow

        public event EventHandler Close;

        #endregion
        
        #region UIBinders

        public override void BindInteractiveUIElements(IUIBinder<EventSources> binder, int id = 0)
        {
	        binder.BindSource(EventSources.WND_FOUND_ARTEFACTS_CLOSE_BUTTON, new ButtonEventSource(_closeButton));
        }

        public override void RegisterManagedUIElements(IWindow owner)
        {
        }

        #endregion

        #region Public

		public void SetDescriptionKey(string key)
		{
			_descriptionLabel.SetKey(key);
		}

		/// <summary>
		/// Rewards keep their world transform when reparented, so local scale is reset to one. The
		/// animator is rebound and enabled only after the content is in place, so the animation
		/// starts from its initial state.
		/// </summary>
		public void SetRewards(List<GameObject> rewards)
		{
			foreach (var reward in rewards)
			{
				reward.transform.SetParent(_rewardsParent);
				reward.transform.localScale = Vector3.one;
			}

			_animator.Rebind();
			_animator.enabled = true;
		}

		public void PlayCloseAnimation()
		{
			// The Close event is raised later, by an animation event.
			_animator.SetTrigger("close");
		}
		#endregion

		#region AnimationEvents
		public void OnTakeAnimationFinished()
		{
			OnClose();
		}
		#endregion

		#region EventHandlers

		private void OnClose()
		{
			// The handler is copied to a local first so that it cannot become null between the
			// check and the call.
			var handler = Close;
			if (handler != null)
				handler(this, EventArgs.Empty);
		}
		#endregion
	}
}
