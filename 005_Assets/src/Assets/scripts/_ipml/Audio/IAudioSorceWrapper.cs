/*
 * Audio playback: set the loop, clip and volume, then play or stop and query IsPlaying.
 */
using UnityEngine;

namespace Assets.scripts._ipml.Audio {
	public interface IAudioSorceWrapper {
		void SetLoop(bool loop);
		void SetClip(AudioClip clip);
		void SetVolume(float volume);

		bool IsPlaying { get; }
		void Play();
		void Stop();
	}
}
