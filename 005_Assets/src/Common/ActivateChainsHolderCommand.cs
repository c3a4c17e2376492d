/*
 * Activates a story chain of the given type in the celebrations chains holder, optionally keyed by
 * a tag, then calls OnDone.
 */
using Assets.scripts.Common.Chains;
using Match3;
using Match3Museum;

namespace Common
{
	public class ActivateChainsHolderCommand : Command
	{
		private readonly ICelebrationsActiveChainsHolder _celebrationsActiveChainsHolder;
		private readonly StoryChainType _chainType;
		private readonly Tag _tag;
		
		/// <summary>
		/// The tag defaults to null. The factory omits it, so ActivateChain receives null for the
		/// Halloween chain.
		/// </summary>
		public ActivateChainsHolderCommand(ICelebrationsActiveChainsHolder celebrationsActiveChainsHolder, StoryChainType chainType, Tag tag = null)
		{
			_celebrationsActiveChainsHolder = celebrationsActiveChainsHolder;
			_chainType = chainType;
			_tag = tag;
		}

		public override void Do()
		{
			_celebrationsActiveChainsHolder.ActivateChain(_chainType, _tag);
			OnDone();
		}
	}
}
