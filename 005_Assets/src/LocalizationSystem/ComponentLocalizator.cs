/*
 * Writes the localized text of its key into its object's text component whenever the key, the
 * parameters or the culture change, and once on injection. Until the manager is injected, or while
 * the key is empty, Refresh does nothing, so a key set earlier appears only after Construct. The
 * culture handler is removed when the component is destroyed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace LocalizationSystem
{
    /// <summary>
    /// Shows the localized value of its key, filled with its parameters, in the text of its object;
    /// the text follows the culture.
    /// </summary>
    public class ComponentLocalizator : MonoBehaviour
    {
        [SerializeField]
        private string _key;

        /// <summary>
        /// Empty by default, so Refresh uses the plain lookup; SetKey also resets it to empty,
        /// because a params call with no arguments passes an empty array.
        /// </summary>
        private object[] _parameters = new object[0];
        private ILocalizationManager _localizationManager;

        [Inject]
        public void Construct(ILocalizationManager localizationManager)
        {
            _localizationManager = localizationManager;
            _localizationManager.CultureChanged += HandleCultureChanged;
            Refresh();
        }

        public void SetKey(string key)
        {
            SetKeyWithParams(key);
        }

        public void SetKeyWithParams(string key, params object[] parameters)
        {
            _key = key;
            SetParameters(parameters);
        }

        public void SetParameters(params object[] parameters)
        {
            _parameters = parameters;
            Refresh();
        }

        private void HandleCultureChanged(object sender, CultureArgs e)
        {
            Refresh();
        }

        private void Refresh()
        {
            if (_localizationManager == null || string.IsNullOrEmpty(_key))
            {
                return;
            }
            var value = _parameters.Length > 0 ? _localizationManager.GetValue(_key, _parameters) : _localizationManager.GetValue(_key);
            // A UI Text takes priority; otherwise the object's TMP_Text is used.
            var text = GetComponent<Text>();
            if (text != null)
            {
                text.text = value;
            }
            else
            {
                GetComponent<TMP_Text>().text = value;
            }
        }

        private void OnDestroy()
        {
            // Unsubscribing stops the manager from calling into a destroyed component on later
            // culture changes.
            if (_localizationManager != null)
            {
                _localizationManager.CultureChanged -= HandleCultureChanged;
            }
        }
    }
}
