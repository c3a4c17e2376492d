/*
 * Drives the elevator door animation shown while moving between gallery floors. The labels show
 * the floor number and the direction objects switch between up and down. SetProgress scrubs the
 * close animation to follow a touch. StartChangeFloorAnimations and FinishChangeFloorAnimations
 * play the close or open animation at normal speed and raise AnimationFinished once the clip has
 * run out.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;

namespace Assets.scripts.Common.Gallery.Visual.Floors
{
	public class ChangeFloorEffect : MonoBehaviour
	{
		public event EventHandler AnimationFinished;

		public enum MovingDirection
		{
			Unknown = 0,
			Up = 1,
			Down = 2
		}

		[SerializeField] private Animator _animator;
		[SerializeField] private TextMeshProUGUI[] _currentFloorLabels;
		[SerializeField] private GameObject[] _movingUpGameObjects;
		[SerializeField] private GameObject[] _movingDownGameObjects;
		[SerializeField] private float _userTouchAnimationDuration = 0.4f;

		public void SetCurrentFloor(int floor)
		{
			foreach (TextMeshProUGUI t in _currentFloorLabels)
			{
				t.text = floor.ToString();
			}
		}

		public void SetMovingDirection(MovingDirection direction)
		{
			foreach (GameObject g in _movingUpGameObjects)
			{
				g.SetActive(direction == MovingDirection.Up);
			}

			foreach (GameObject g in _movingDownGameObjects)
			{
				g.SetActive(direction == MovingDirection.Down);
			}
		}

		public void SetProgress(float progress)
		{
			// Touch progress becomes a normalized time offset into the close state, so by default
			// progress 1 reaches 0.4 of the clip. Speed 0 holds that pose, and Update(0) applies
			// it within the same frame.
			progress *= _userTouchAnimationDuration;
			_animator.speed = 0f;
			_animator.CrossFade("GalleryElevator_DoorsClose", 0f, 0, progress);
			_animator.Update(0f);
		}

		public void SetEnabled(bool activeState)
		{
			SetEnabledInternal(activeState);
		}

		private void SetEnabledInternal(bool activeState)
		{
			_animator.enabled = activeState;
		}

		public void StartChangeFloorAnimations()
		{
			StartCoroutine(PlayAnimation("GalleryElevator_DoorsClose"));
		}

		public void FinishChangeFloorAnimations()
		{
			StartCoroutine(PlayAnimation("GalleryElevator_DoorsOpen"));
		}

		private IEnumerator PlayAnimation(string animationName)
		{
			SetEnabledInternal(true);
			// Restores normal speed, which a previous SetProgress call may have left at 0.
			_animator.speed = 1f;
			_animator.CrossFade(animationName, 0f);
			_animator.Update(0f);

			AnimatorStateInfo stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
			// Waits for the rest of the current loop: a 1.2 s clip at normalized time 0.25 waits
			// 0.9 s.
			yield return new WaitForSeconds(stateInfo.length - stateInfo.length*(stateInfo.normalizedTime % 1f));

			OnAnimationFinished();
		}

		protected virtual void OnAnimationFinished()
		{
			AnimationFinished?.Invoke(this, EventArgs.Empty);
		}
	}
}
