/*
 * Maps a currency and celebration type to a resource name, and a currency to its list of audio
 * settings.
 */
using System.Collections.Generic;
using Assets.External.Match3.scripts._api.Celebrations;
using Common;
using UnityEngine;

namespace Match3Museum
{
    public interface IAnimationMoveHolderConfig
    {
        string GetResourceName(CurrencyItemType currency, CelebrationType celebrationType);
        List<AnimationMoveHolderAudioFileInfo> GetAudioSettingsForCurrencyType(CurrencyItemType currency);
    }
}
