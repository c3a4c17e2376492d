/*
 * Built-in analytics event types. Every member has an explicit numeric code from 0 to 54, so
 * reordering members keeps their values, but changing a number changes the code that goes with
 * that event. A new member needs a code outside 0 to 54. IUMD.LogEvent has overloads that take
 * this enum, and IUMDBaseEvent exposes one.
 */
namespace Assets.SyleLin.Const
	{
		public enum UMDDefaultEventTypes {
		    
		    /// <summary>
		    /// Zero is the default of any unassigned field of this type, so an event type that was
		    /// never set reads as NotSet.
		    /// </summary>
		    NotSet = 0,
		    AppClosedEvent = 1,
		    AppCurrencySpentEvent = 2,
		    AppLaunchedEvent = 3,
		    AppPausedEvent = 4,
		    AppProgressClosedEvent = 5,
		    AppPurchaseEvent = 6,
		    AppPurchaseVerificationFailedEvent = 7,
		    AppResumedEvent = 8,
		    AppStartLevelEvent = 9,
		    BannerPresentedEvent = 10,
		    BoostInfoPresentedEvent = 11,
		    BoostUsedEvent = 12,
		    CrosspromoJumpTimeAction = 13,
		    CrosspromoSetup = 14,
		    CurrencyHSPurchaseEvent = 15,
		    CurrencyPurchaseEvent = 16,
		    ElementsMatchEvent = 17,
		    EnergyPurchaseEvent = 18,
		    EnergyPurchaseEQEvent = 19,
		    FBLoginEvent = 20,
		    FacebookClickEvent = 21,
		    FailedScreenCloseEvent = 22,
		    FailedScreenReplayEvent = 23,
		    FortuneWheelOpenEvent = 24,
		    FortuneWheelSpinFreeEvent = 25,
		    FortuneWheelSpinPaidEvent = 26,
		    GearPurchaseEQEvent = 27,
		    HiddenTreasureDescriptionOpenedEvent = 28,
		    HiddenTreasureFoundEvent = 29,
		    HiddenTreasurePurchasedEvent = 30,
		    InAppPurchaseEvent = 31,
		    InviteSentEvent = 32,
		    JewelCrazeEndEvent = 33,
		    LevelAttemptedEvent = 34,
		    LevelFinishedEvent = 35,
		    LevelGroupPresentedEvent = 36,
		    LevelInfoPresentedEvent = 37,
		    LevelPopupCloseEvent = 38,
		    LevelPopupStartEvent = 39,
		    LevelUpEvent = 40,
		    LoadingGameAttempted = 41,
		    PauseScreenCloseEvent = 42,
		    PauseScreenPlayEvent = 43,
		    PauseScreenPresentedEvent = 44,
		    PauseScreenQuitEvent = 45,
		    PauseScreenReplayEvent = 46,
		    PauseScreenSettingsEvent = 47,
		    PleaseReviewEvent = 48,
		    SessionTickEvent = 49,
		    SettingsClickEvent = 50,
		    StoreOpenEvent = 51,
		    TutorialEndEvent = 52,
		    WinScreenReplayEvent = 53,
		    iAPInfoPresentedEvent = 54,
		}
	}
