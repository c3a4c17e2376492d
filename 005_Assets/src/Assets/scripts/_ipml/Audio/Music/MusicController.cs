/*
 * Plays background music for the current music type, taking the top entry from the music storage
 * and playing its clips one after another. SwitchMusic and the override methods all lead into
 * CheckIfNeedToChangeMusic, which stops the old source and starts a new BackgroundMusic when the
 * chosen entry changes. PlayMusic starts a coroutine that polls the source each frame and, once it
 * stops, plays the next clip in order. The applied volume is a DOTween-driven fade factor times
 * the player's music toggle, and it is reapplied whenever the audio settings change.
 */
using System;
using System.Collections;
using Common;
using DG.Tweening;
using Match3Museum;
using UnityEngine;

namespace Assets.scripts._ipml.Audio.Music
{
	public class MusicController : IMusicController
    {
	    private readonly IMusicStorage _storage;
	    private readonly IAudioManager _audioManager;
	    private readonly ICoroutine _coroutine;
	    private readonly IPlayerProgress _playerProgress;
	    private BackgroundMusicTypes _currentMusicType;
		private IBackgroundMusic _currentMusic;
		private IAudioSorceWrapper _currentAudioSource;
		private DG.Tweening.Tweener _fadingTweener;
		private Coroutine _switchMusicCoroutine;
		private float _volumeModifier = 1;

		public MusicController(IMusicStorage storage, IAudioManager audioManager, ICoroutine coroutine, IPlayerProgress playerProgress)
		{
			_storage = storage;
			_audioManager = audioManager;
			_coroutine = coroutine;
			_playerProgress = playerProgress;
			// Reapplies the volume whenever the player's audio settings change, such as the music
			// toggle.
			_playerProgress.AudioSettingsChanged += HandleAudioSettingsChanged;
        }

		public void FadeIn()
		{
			Fade(1);
		}

		public void FadeOut()
		{
			Fade(0);
		}

		private void Fade(float endValue)
		{
			// Killing the running tween first keeps two fades from writing _volumeModifier at the
			// same time.
			_fadingTweener?.Kill();
			// Tweens the modifier from its current value to endValue over one second; for example,
			// FadeOut starting from 1 goes down to 0 and mutes the source.
			_fadingTweener = DG.Tweening.DOTween.To(() => _volumeModifier, m =>
			{
				_volumeModifier = m;
				if (_currentMusic != null)
				{
					UpdateMusicVolume();
				}
			}, endValue, 1)
				.OnComplete(() =>
				{
					_fadingTweener = null;
				});
		}

		public void SwitchMusic(BackgroundMusicTypes type)
		{
			_currentMusicType = type;
			CheckIfNeedToChangeMusic();
        }

		public void OverrideMusic(BackgroundMusicTypes type, BackgroundMusicInfo backgroundMusicInfo)
		{
			if (_storage.HasMusic(type, backgroundMusicInfo.Key))
			{
				return;
			}
			_storage.AddMusic(type, backgroundMusicInfo);
			CheckIfNeedToChangeMusic();
        }

        public void RemoveMusicOverride(BackgroundMusicTypes type, string key)
        {
			if (! _storage.HasMusic(type, key))
			{
				return;
			}
			_storage.RemoveMusic(type, key);
			CheckIfNeedToChangeMusic();
        }

        private void CheckIfNeedToChangeMusic()
        {
	        var music = _storage.GetCurrentMusic(_currentMusicType);
	        // The same description object means this entry is already playing, so the track is not
	        // restarted.
	        if (_currentMusic != null && _currentMusic.Description == music)
	        {
		        return;
	        }

	        // Stopping the poll coroutine first keeps it from starting the old music's next clip
	        // after the switch.
	        if (_switchMusicCoroutine != null)
	        {
		        _coroutine.StopCoroutine(_switchMusicCoroutine);
	        }
	        _currentAudioSource?.Stop();
	        _currentMusic = null;
	        _currentAudioSource = null;
			if (music != null)
	        {
				_currentMusic = new BackgroundMusic(music);
		        PlayMusic(_currentMusic.GenerateClip(false));
	        }
        }

		private void PlayMusic(string clipName)
		{
			FadeIn();
			_currentAudioSource = _audioManager.Play(AudioChannelTypes.BackgroundChannel, clipName, false);
			UpdateMusicVolume();
			_switchMusicCoroutine = _coroutine.StartCoroutine(SwitchBackgroundMusicCoroutine());
        }

        private IEnumerator SwitchBackgroundMusicCoroutine()
        {
	        while (_currentAudioSource != null && _currentAudioSource.IsPlaying)
	        {
		        yield return null;
	        }

	        _switchMusicCoroutine = null;

	        if (_currentMusic != null)
	        {
		        PlayMusic(_currentMusic.GenerateClip(true));
	        }
        }

        private void HandleAudioSettingsChanged(object sender, EventArgs e)
        {
	        UpdateMusicVolume();
        }

        private void UpdateMusicVolume()
        {
	        _currentAudioSource?.SetVolume(_volumeModifier * (_playerProgress.IsEnabledMusic ? 1 : 0));
        }
    }
}
