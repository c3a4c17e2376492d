/*
 * Spawns a piggy box prefab under a serialized parent, passes it the reward values through its
 * WinWindowPiggyEventPart, and re-raises that part's two events as its own. Play must run before
 * PlayFinishAnimation, because only Play sets the part. Both handlers are detached once the part
 * reports its animation finished.
 */
using System;
using UnityEngine;

namespace Match3Museum
{
	public class PiggyRewardWinWindowAnimationView : MonoBehaviour
	{
		public event EventHandler EventPartAnimationFinished;
		public event EventHandler EventAnimationIsReady;

		[SerializeField] private Transform _piggyBoxParent;
		[SerializeField] private GameObject _piggyEndPointAfterAllAnimations;
		[SerializeField] private GameObject _rewardsParent;
		[SerializeField] private GameObject _fakeBottomInRewardsParent;

		private GameObject _piggyBox;
		private WinWindowPiggyEventPart _piggyEventPart;

		public void Play(GameObject piggyBoxPrefab, int money, int addedMoney, int coef, 
			bool isFull, string fullText, int maxAmount)
		{
			_piggyBox = Instantiate(piggyBoxPrefab);
			_piggyBox.transform.SetParent(_piggyBoxParent.transform);
			// SetParent keeps the world position by default, so the local position and scale are
			// reset here to place the box at the parent's origin at the parent's scale.
			_piggyBox.transform.localPosition = Vector3.zero;
			_piggyBox.transform.localScale = Vector3.one;
			
			_piggyEventPart = _piggyBox.GetComponent<WinWindowPiggyEventPart>();
			_piggyBox.SetActive(true);

			// Handlers are attached before ActivateCelebrationPart so that an event raised during
			// that call still reaches them.
			_piggyEventPart.EventAnimationIsReady += PiggyEventPartOnEventAnimationIsReady;
			_piggyEventPart.EventPartAnimationFinished += PiggyEventPartOnEventPartAnimationFinished;
			
			_piggyEventPart.ActivateCelebrationPart(money, addedMoney, coef, _piggyEndPointAfterAllAnimations, 
				isFull, fullText, maxAmount);
			
			_rewardsParent.SetActive(true);
			_fakeBottomInRewardsParent.SetActive(true);
		}

		public void PlayFinishAnimation()
		{
			_piggyEventPart.PlayFinishAnimation();
		}

		public void HideFake()
		{
			_fakeBottomInRewardsParent.SetActive(false);
		}

		private void PiggyEventPartOnEventPartAnimationFinished(object sender, EventArgs eventArgs)
		{
			OnEventPartFinished();
		}

		private void PiggyEventPartOnEventAnimationIsReady(object sender, EventArgs eventArgs)
		{
			OnEventAnimationIsReady();
		}

		protected void OnEventPartFinished()
		{
			EventPartAnimationFinished?.Invoke(this, EventArgs.Empty);
			// Unsubscribing stops any later signals from this box being relayed. Another Play call
			// creates a new box and subscribes to it.
			_piggyEventPart.EventAnimationIsReady -= PiggyEventPartOnEventAnimationIsReady;
			_piggyEventPart.EventPartAnimationFinished -= PiggyEventPartOnEventPartAnimationFinished;
		}

		protected void OnEventAnimationIsReady()
		{
			EventAnimationIsReady?.Invoke(this, EventArgs.Empty);
		}
	}
}
