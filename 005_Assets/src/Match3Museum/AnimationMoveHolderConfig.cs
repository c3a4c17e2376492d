/*
 * Maps a currency type, optionally paired with a celebration type, to an animation resource name
 * and to a list of audio file settings, all taken from data serialized on a Unity
 * ScriptableObject. The config holds two lists of the entry classes below, and each lookup tries
 * an exact match before a fallback. When neither matches, the lookup throws
 * NotImplementedException. The entry classes only expose their serialized fields as read-only
 * properties.
 */
using Assets.External.Match3.scripts._api.Celebrations;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Animation side config for <see cref="AnimationMoveHolder"/> instances.
    /// </summary>
    public class AnimationMoveHolderConfig : ScriptableObject, IAnimationMoveHolderConfig
    {
        /// <summary>
        /// Searched in list order, so when several entries share a currency and celebration type,
        /// the first one wins.
        /// </summary>
        [SerializeField]
        private List<AnimationMoveHolderInfo> _animationMoveHolderInfoList;

        [SerializeField]
        private List<AnimationMoveHolderAudioInfo> _animationMoveHolderAudioInfoList;

        /// <summary>
        /// The currency-only fallback ignores celebration type. For example, if the list holds only
        /// (currency A, celebration X), asking for (A, Y) returns X's resource name rather than
        /// throwing.
        /// </summary>
        public string GetResourceName(Common.CurrencyItemType currency, CelebrationType celebrationType)
        {
            AnimationMoveHolderInfo correctInfo = _animationMoveHolderInfoList.FirstOrDefault(t => t.Currency == currency && t.CelebrationType == celebrationType);

            if (correctInfo != null) return correctInfo.AnimationResourceName;

            correctInfo = _animationMoveHolderInfoList.FirstOrDefault(t => t.Currency == currency);

            if (correctInfo != null) return correctInfo.AnimationResourceName;

            throw new System.NotImplementedException($"Resource name is not found for currency = {currency} and celebrationType = {celebrationType}");
        }

        /// <summary>
        /// An entry for the currency takes priority even when another entry is flagged default; the
        /// default entry only covers currencies with no entry of their own.
        /// </summary>
        public List<AnimationMoveHolderAudioFileInfo> GetAudioSettingsForCurrencyType(Common.CurrencyItemType currency)
        {
            AnimationMoveHolderAudioInfo correctInfo = _animationMoveHolderAudioInfoList.FirstOrDefault(t => t.Currency == currency);

            if (correctInfo != null) return correctInfo.AudioFilePathList;

            correctInfo = _animationMoveHolderAudioInfoList.FirstOrDefault(t => t.IsDefault);

            if (correctInfo != null) return correctInfo.AudioFilePathList;

            throw new System.NotImplementedException($"AnimationMoveHolderAudioInfo is not found for currency = " + currency);
        }
    }

    [System.Serializable]
    public class AnimationMoveHolderInfo
    {
        [SerializeField]
        private Common.CurrencyItemType _currency;

        [SerializeField]
        private CelebrationType _celebrationType;

        [SerializeField]
        private string _animationResourceName;

        public Common.CurrencyItemType Currency => _currency;

        public CelebrationType CelebrationType => _celebrationType;

        public string AnimationResourceName => _animationResourceName;
    }

    [System.Serializable]
    public class AnimationMoveHolderAudioInfo
    {
        [SerializeField]
        private Common.CurrencyItemType _currency;

        [SerializeField]
        private List<AnimationMoveHolderAudioFileInfo> _audioFilePathList;

        /// <summary>
        /// Read only when no entry matches the requested currency; if several entries are flagged,
        /// the first in the list is used.
        /// </summary>
        [SerializeField]
        private bool _isDefault;

        public Common.CurrencyItemType Currency => _currency;
        public List<AnimationMoveHolderAudioFileInfo> AudioFilePathList => _audioFilePathList;
        public bool IsDefault => _isDefault;
    }

    [System.Serializable]
    public class AnimationMoveHolderAudioFileInfo
    {
        [SerializeField]
        private string _audioFilePath;

        [SerializeField]
        private bool _playOnStart;

        [SerializeField]
        private int _amountOfFiles;

        public string AudioFilePath => _audioFilePath;
        public bool PlayOnStart => _playOnStart;
        public int AmountOfFiles => _amountOfFiles;
    }
}
