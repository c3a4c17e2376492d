/*
 * Holds the state for picking a localization key. The key list and value map come from the caller
 * or, if not given, from the helper's invariant dictionary, and the constructor works out the
 * current value and whether the key exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Localization.Scripts.EditorUsages;

namespace LocalizationSystem.Tools
{
    public class LocalizationRuntimePopup
    {
        private readonly ILocalizationHelper _helper;

        private readonly string _title;

        private string _currentKey = string.Empty;

        private string _currentValue = string.Empty;

        private IDictionary<string, string> _localizationDictionary;

        private string[] _localizationKeys;

        private string _newKey = string.Empty;

        private string _newValue = string.Empty;

        private LocalizationPopupDrawState _drawState;

        private bool _isKeyExist;

        public LocalizationRuntimePopup(ILocalizationHelper helper, string title, string currentKey,
            IDictionary<string, string> localizationDictionary = null, string[] localizationKeys = null)
        {
            _helper = helper;
            _title = title;
            _currentKey = currentKey;
            // Runs before the empty-key substitution, so _isKeyExist is first computed from the
            // original key against the key array.
            InitLocalization(localizationDictionary, localizationKeys);
            if (string.IsNullOrEmpty(_currentKey))
            {
                // A null or empty key is replaced by "empty_string", which is then looked up in
                // the dictionary like any other key.
                _currentKey = "empty_string";
            }
            if (_localizationDictionary.ContainsKey(_currentKey))
            {
                _currentValue = _localizationDictionary[_currentKey];
                // Only ever sets the flag to true, so a key found in the key array but not in the
                // dictionary stays marked as existing with an empty value.
                _isKeyExist = true;
            }
        }

        private void InitLocalization(IDictionary<string, string> localizationDictionary = null,
            string[] localizationKeys = null)
        {
            if (localizationDictionary == null)
            {
                localizationDictionary = _helper.GetInvariantDict();
            }
            _localizationDictionary = localizationDictionary;
            if (localizationKeys == null)
            {
                // Keys taken from the dictionary are sorted; keys passed in by the caller are used
                // as given.
                localizationKeys = _localizationDictionary.Keys.ToArray();
                Array.Sort(localizationKeys);
            }
            _localizationKeys = localizationKeys;
            _isKeyExist = _localizationKeys.Contains(_currentKey);
        }

        public void Draw(Action<string> onChanged = null, Func<string> onAddKey = null)
        {
        }
    }
}
