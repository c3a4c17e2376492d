/*
 * Wraps Unity coroutine start and stop, by enumerator, by name, or by name with an argument. It
 * also raises app pause and resume events and builds a WaitEndFrame enumerator from a frame count
 * and a done callback.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Common {
	public interface ICoroutine {
		event EventHandler PauseApp;
		event EventHandler ResumeApp;

		Coroutine StartCoroutine(IEnumerator enumerator);
		Coroutine StartCoroutine(string name);
		Coroutine StartCoroutine(string name, object value);

		void StopCoroutine(string name);
		void StopCoroutine(Coroutine coroutine);

		IEnumerator WaitEndFrame(int countFrames, Action callbackDone);
	}
}
