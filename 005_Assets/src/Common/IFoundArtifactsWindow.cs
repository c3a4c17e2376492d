/*
 * A window given a description key and a list of reward GameObjects, with a close animation and a
 * Close event.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common {
	public interface IFoundArtifactsWindow {
		event EventHandler Close;
		void SetDescriptionKey(string key);
		void SetRewards(List<GameObject> rewards);
		void PlayCloseAnimation();
	}
}
