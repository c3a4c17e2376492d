/*
 * A clip being played, with its AudioSource, Play and Stop calls, and a PlayFinished event.
 */
using System;
using UnityEngine;

namespace Assets.scripts._ipml.Audio {
	public interface IPlayingClip {
		event EventHandler PlayFinished;

		AudioSource GetSource();
		void Play();
		void Stop();
	}
}
