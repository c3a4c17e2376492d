/*
 * Receives display values only: every method returns void and EventList is the sole property, so
 * callers push state in and read back nothing but the list of event buttons. Celebration entries
 * come in three kinds (event, currency, start-M3), each added with a GameObject resource.
 */
using System.Collections.Generic;
using Assets.scripts.Common.HUD;
using Common;
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// The HUD's view as its update commands set it.
    /// </summary>
    public interface IHud
    {
        /// <summary>
        /// Lives arrive as preformatted text rather than a number, beside the unlimited flag and
        /// the icon to show.
        /// </summary>
        void SetLife(string text, bool unlimitedLivesStatus, Sprite icon);
        void SetTimeTillNextLife(string text);
        void SetMoney(int money);
        void SetCasual(int amount);
        void SetStars(int stars, Sprite icon);
        void SetDoubloons(int doubloons);
        void SetGroupVisible(HudGroupTypes type, bool visible);
        void SetLeaderboardsAnimatorState(string state);
        void ShowMaxLevelReachedNotification(bool show);
        void SetGameOfWhalesOfferInfo(SpecialOffer specialOffer);
        void SetGalleryButtonState(bool isUnlocked);
        void ShowFBButton(bool show, int coins, bool interactive);
        void ShowFBCommunityButton(bool show);
        void ShowWoFButton(bool show);
        void ShowGalleryTipsAnimation(bool immediately);
        void HideGalleryTipsAnimation();
        void PlayLoseLifeAnimation();
        void PlayMatch3ButtonAnimation();
        void ShowMach3Button();
        void ApplyForWideResolutions();
        void SetActions(List<ActionInProgress> actions);
        /// <summary>
        /// Takes the same action list as SetActions but only refreshes the timer texts.
        /// </summary>
        void SetActionTimerTexts(List<ActionInProgress> actions);
        void SetPictures(HUDPictureItemDescription[] pictures);
        void SetCurrentPictureIndex(int index);
        List<IEventUI> EventList { get; }
        void AddCelebrationEventInfo(EventSources eventSources, Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType, GameObject resource);
        /// <summary>
        /// Removal is keyed by the resource's name, not the GameObject passed on add, so both sides
        /// must agree on that name.
        /// </summary>
        void RemoveCelebrationEventInfo(EventSources eventSources, string resourceName);
        void AddCelebrationCurrencyInfo(EventSources eventSources, GameObject resource);
        /// <summary>
        /// Unlike the other removals, this one takes no event source, only the resource name.
        /// </summary>
        void RemoveCelebrationCurrencyInfo(string resourceName);
        /// <summary>
        /// Besides its own source, a start-M3 entry carries a list of further event sources.
        /// </summary>
        void AddCelebrationStartM3Info(EventSources eventSources, List<EventSources> additionalEventSources, GameObject resource);
        void RemoveCelebrationStartM3Info(EventSources eventSources, string resourceName);
        void CheckEventStarted(Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType);
        void CheckEventFinished(Assets.External.Match3.scripts._api.Celebrations.CelebrationType celebrationType);
        /// <summary>
        /// One flag per casual currency; all four are set together in one call.
        /// </summary>
        void SetCasualState(bool snowflakes, bool heart, bool dino, bool bats);
    }
}
