/*
 * Controller for a non-modal popup that shows the artifacts just found. On Show it plays a reward
 * sound, creates the view on the popup layer, sets the view's description key and fills it with
 * instantiated reward prefabs. Closing takes two steps: the close button starts the view's close
 * animation, and the view's Close event then closes the controller.
 */
using System;
using System.Collections.Generic;
using LocalizationSystem;
using UnityEngine;


namespace Common
{
	public class FoundArtifactsWindowController : Window
	{
		private readonly IResourcesManager _resourcesManager;
		private readonly IAudioManager _audioManager;
		private IFoundArtifactsWindow _window;

		public FoundArtifactsWindowController(LogicAtomWindow windowType, IResourcesManager resourcesManager, IAudioManager audioManager)
		{
			_resourcesManager = resourcesManager;
			_audioManager = audioManager;
		}

		public override bool IsModal
		{
			get { return false; }
		}

		public override LogicAtomWindow TypeWindow
		{
			get { return LogicAtomWindow.FOUND_ARTEFACTS_WINDOW; }
		}

		protected override void OnBindAction(UIBinder<EventSources> binder)
		{
			binder.BindAction(EventSources.WND_FOUND_ARTEFACTS_CLOSE_BUTTON, (p1, p2) => true, OnClickClose);
		}

		public override void Show(UIBinder<EventSources> binder, ILocalizationManager localizationManager, Dictionary<TypeOfParam, object> args)
		{
			base.Show(binder, localizationManager, args);

			_audioManager.PlayFx(@"Audio/ui/pop-up_reward");

			_window = CreateView<FoundArtifactsWindow>(binder,
				"FoundArtifactsWindow", GUILayer.Popups);

			if (!args.ContainsKey(TypeOfParam.Reward))
				Debug.LogError("TypeOfParam.Reward is missed");

			if (!args.ContainsKey(TypeOfParam.Text))
				Debug.LogError("TypeOfParam.Text is missed");

			_window.SetDescriptionKey((string)args[TypeOfParam.Text]);

			// Reward arrives as an array of resource paths; each is loaded and instantiated, and
			// the copy takes the prefab's name so it lacks Unity's "(Clone)" suffix.
			var resourcesNames = args[TypeOfParam.Reward] as string[];
			var rewards = new List<GameObject>();

			foreach (var name in resourcesNames)
			{
				var rewardResource = _resourcesManager.LoadResource<GameObject>(name);
				var reward = GameObject.Instantiate(rewardResource);
				reward.name = rewardResource.name;
				rewards.Add(reward);
			}

			_window.SetRewards(rewards);
		}

		private void OnClickClose(int obj)
		{
			// Subscribes before starting the animation, so the Close event raised when the
			// animation ends reaches the overload below, which unsubscribes again.
			_window.Close += OnClickClose;
			_window.PlayCloseAnimation();
		}

		private void OnClickClose(object sender, EventArgs e)
		{
			_window.Close -= OnClickClose;
			Close(LogicAtomWindowResult.Undefined);
		}
	}
}
