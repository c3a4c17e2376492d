/*
 * Declares a consent manager with Init, a consent-required flag, a UserConsentStatus and a
 * PopupShown event.
 */
using System;
using Melteria.Gdpr;

namespace Match3Museum
{
    public interface IGDPRManager 
    {
        event EventHandler PopupShown;

        void Init();
        bool IsUserConsentRequired { get; }
        UserConsentStatus Status { get; }
    }
    
}
