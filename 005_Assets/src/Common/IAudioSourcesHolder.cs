/*
 * Provides an AudioSource on request.
 */
using UnityEngine;

namespace Common {
	public interface IAudioSourcesHolder {
		AudioSource GetAudioSource();
	}
}
