/*
 * Win window animation contract with Init, Play, Unsubscribe and an AnimationFinished event.
 */
using System;

namespace Match3Museum
{
	public interface IWinWindowAnimationController
	{
		event EventHandler AnimationFinished;
		void Play();
        void Init();
        void Unsubscribe();
    }
}
