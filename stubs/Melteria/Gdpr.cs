// Stand-in for Melteria's GDPR consent module (a vendor SDK; its popup and server are not rebuilt):
// the user's answer is kept in PlayerPrefs. Init hands a kept answer to the listeners; with none and
// consent required it shows the popup (PopupShowed) and reports Unknown until the user answers
// through Answer.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Melteria.Gdpr
{
    public enum UserConsentStatus
    {
        Unknown,
        Granted,
        Denied
    }

    public interface IGdprConsentListener
    {
        void ApplyUserConsent(UserConsentStatus status, bool isUserConsentRequired);
    }

    public class GdprInitData
    {
        public GdprInitData(string deviceId, string serverUrl, bool isUserConsentRequired, int timeoutSeconds, bool showPopup)
        {
            IsUserConsentRequired = isUserConsentRequired;
            ShowPopup = showPopup;
        }

        public bool IsUserConsentRequired { get; }
        public bool ShowPopup { get; }
    }

    public interface IGdprModule
    {
        event EventHandler PopupShowed;
        void AddConsentListener(IGdprConsentListener listener);
        void Init(GdprInitData data, string language);
    }

    public class GdprModule : MonoBehaviour, IGdprModule
    {
        private const string Key = "melteria_gdpr_consent";
        private readonly List<IGdprConsentListener> _listeners = new List<IGdprConsentListener>();
        private GdprInitData _data;

        public event EventHandler PopupShowed;

        public void AddConsentListener(IGdprConsentListener listener)
        {
            _listeners.Add(listener);
        }

        public void Init(GdprInitData data, string language)
        {
            _data = data;
            var status = (UserConsentStatus)Enum.Parse(typeof(UserConsentStatus), PlayerPrefs.GetString(Key, UserConsentStatus.Unknown.ToString()));
            if (status == UserConsentStatus.Unknown && data.IsUserConsentRequired && data.ShowPopup)
            {
                PopupShowed?.Invoke(this, EventArgs.Empty);
            }
            Notify(status);
        }

        /// <summary>The user's tap on the consent popup.</summary>
        public void Answer(bool granted)
        {
            var status = granted ? UserConsentStatus.Granted : UserConsentStatus.Denied;
            PlayerPrefs.SetString(Key, status.ToString());
            PlayerPrefs.Save();
            Notify(status);
        }

        private void Notify(UserConsentStatus status)
        {
            foreach (var listener in _listeners)
            {
                listener.ApplyUserConsent(status, _data.IsUserConsentRequired);
            }
        }
    }
}
