/*
 * Creates a GDPR consent module on a new GameObject and blocks escape events while a consent
 * decision is pending. Init creates the module component, adds the GDPR escape blocker, registers
 * this object as consent listener, relays the module's popup event, and then initializes the
 * module with the device id and the web client's URL. ApplyUserConsent stores the status and the
 * required flag. It removes the escape blocker unless the status is still unknown while consent is
 * required. Init must run before the module is used.
 */
using System;
using Melteria.Gdpr;
using WelriNex;
using UnityEngine;
using Common;
using Melteria.DeviceId;

namespace Match3Museum
{
    public class GDPRManager : IGDPRManager, IGdprConsentListener
    {
        public event EventHandler PopupShown;

        private IGdprModule _gdprModule;

        private readonly IWebClient _webClient;
        private readonly IQuavinorLogger _logger;
        private readonly IEscapeEventsManager _escapeEventsManager;

        private bool _isUserConsentRequired;
        private UserConsentStatus _status;

        public GDPRManager(IWebClient webClient, IQuavinorLogger logger, IEscapeEventsManager escapeEventsManager)
        {
            _webClient = webClient;
            _logger = logger;
            _escapeEventsManager = escapeEventsManager;
        }

        public bool IsUserConsentRequired => _isUserConsentRequired;
        public UserConsentStatus Status => _status;

        public void Init()
        {
            _logger.LogMessage("GDPRManager init", LoggerLevel.Debug, LoggerChannel.Game);

            GameObject go = new GameObject("GDPR");
            _gdprModule = go.AddComponent<GdprModule>();
            
            // The blocker stays until ApplyUserConsent receives a case that does not need the
            // popup.
            _escapeEventsManager.AddBlocker(EscapeEventsBlocker.GDPR);
            
            // The listener and the popup hook are attached before the module's Init call, so they
            // are in place for anything Init triggers.
            _gdprModule.AddConsentListener(this);
            _gdprModule.PopupShowed += GdprModuleOnPopupShowed;
            _gdprModule.Init(new GdprInitData(DeviceId.GetId(), _webClient.XsfUrl, true, 10, true), "");
        }

        private void GdprModuleOnPopupShowed(object sender, EventArgs eventArgs)
        {
            // Re-raised with this manager as sender and empty args; the module's own args are
            // dropped.
            PopupShown?.Invoke(this, EventArgs.Empty);
        }

        public void ApplyUserConsent(UserConsentStatus status, bool isUserConsentRequired)
        {
            _logger.LogMessage("GDPRManager ApplyUserConsent status: " + status + " isUserConsentRequired=" + isUserConsentRequired, LoggerLevel.Debug, LoggerChannel.Game);

            _isUserConsentRequired = isUserConsentRequired;
            _status = status;
            
            // Unknown with consent required keeps the blocker and only logs. For example, Unknown
            // with required false, or any other status, removes the blocker.
            if (status == UserConsentStatus.Unknown && isUserConsentRequired)
            {
                _logger.LogMessage("GDPRManager ApplyUserConsent ShowPopup", LoggerLevel.Debug, LoggerChannel.Game);
            }
            else
            {
                _logger.LogMessage("GDPRManager ApplyUserConsent UserConsentStatusChanged", LoggerLevel.Debug, LoggerChannel.Game);
                _escapeEventsManager.RemoveBlocker(EscapeEventsBlocker.GDPR);
            }
        }
    }
}
