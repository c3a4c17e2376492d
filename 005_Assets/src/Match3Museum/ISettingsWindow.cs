/*
 * Settings window contract: close it, switch between its views, get news placement, control its
 * buttons and set audio, music and notification options.
 */
using UnityEngine;

namespace Match3Museum
{
    public interface ISettingsWindow
    {
        void Close();
        void ActivateSettings();
        void ActivateNews();
        void ActivateComunity();
        void ActivateMoreGames();
        GameObject GetNewsTemplate();
        Transform GetParentForNews();
        /// <summary>
        /// The FB button has separate show/hide and enable/disable pairs, so its visibility and its
        /// interactivity are set independently.
        /// </summary>
        void ShowFBButton();
        void HideFBButton();
        void EnableFBButton();
        void DisableFBButton();
        void EnableCloseButton();
        void DisableCloseButton();
        void SetAudioState(bool isEnabledAudio);
        void SetMusicState(bool isEnabledMusic);
        void SetNotificationsButtonVisible(bool visible);
    }
}
