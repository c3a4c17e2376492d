/*
 * Configures how the win window treats each reward currency: which move-holder source animates it,
 * and whether it counts as a main, additional or chest reward. Every lookup is a linear scan over
 * the serialized lists, so when entries repeat, the first one in list order decides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using UnityEngine;

namespace Match3Museum
{
	[CreateAssetMenu(menuName = "Configs/WinWindowConfig")]
	public class WinWindowConfig : ScriptableObject, IWinWindowConfig
	{
		[SerializeField] private List<WinWindowAnimationMoveHolderSourceInfo> _animationMoveHolderSourceInfoList;
		[SerializeField] private CurrencyItemType _defaultMainReward;
		[SerializeField] private List<CurrencyItemType> _mainRewards;
		[SerializeField] private List<AdditionalAnimationTotalInfo> _additionalRewards;
		[SerializeField] private List<CurrencyItemType> _chestRewards;

		/// <summary>
		/// Prefers an entry matching both the currency and the celebration type; failing that, it
		/// takes the first entry for the currency alone, whatever its celebration. For example, if
		/// a currency's only entry is under a different celebration, that entry is still returned.
		/// A currency with no entry at all throws NotImplementedException.
		/// </summary>
		public AnimationMoveHolderSource GetAnimationMoveHolderSource(CurrencyItemType currencyType, CelebrationType celebrationType)
		{
			WinWindowAnimationMoveHolderSourceInfo moveHolderInfo = _animationMoveHolderSourceInfoList
				.FirstOrDefault(t => t.CurrencyType == currencyType && t.CelebrationType == celebrationType);

			if (moveHolderInfo != null)
				return moveHolderInfo.MoveHolderSource;

			moveHolderInfo = _animationMoveHolderSourceInfoList
				.FirstOrDefault(t => t.CurrencyType == currencyType);

			if (moveHolderInfo != null)
				return moveHolderInfo.MoveHolderSource;

			throw new NotImplementedException("AnimationMoveHolderSource is not found for CurrencyItemType = " + currencyType);
		}

		/// <summary>
		/// Membership tests compare enum values directly, and an empty list answers false.
		/// </summary>
		public bool IsMainReward(CurrencyItemType type)
		{
			return _mainRewards.Any(t => t == type);
		}

		public bool IsAdditionalReward(CurrencyItemType type)
		{
			return _additionalRewards.Any(t => t.Currency == type);
		}

		public bool IsChestReward(CurrencyItemType type)
		{
			return _chestRewards.Any(t => t == type);
		}

		/// <summary>
		/// An unlisted currency logs an error and falls back to AnimationTotalInfoType.After
		/// instead of throwing, unlike GetAnimationMoveHolderSource.
		/// </summary>
		public AnimationTotalInfoType GetTypeForAdditionalReward(CurrencyItemType type)
		{
			AdditionalAnimationTotalInfo animationTotalInfo = _additionalRewards.FirstOrDefault(t => t.Currency == type);
			if (animationTotalInfo == null)
			{
				Debug.LogError("additional reward is not found for CurrencyItemType = " + type);
				return AnimationTotalInfoType.After;
			}

			return animationTotalInfo.Type;
		}

		public CurrencyItemType DefaultMainReward { get { return _defaultMainReward; } }
	}
}
