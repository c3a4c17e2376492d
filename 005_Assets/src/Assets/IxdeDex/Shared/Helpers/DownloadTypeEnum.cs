/*
 * Groups the enums that tag download kinds, target platforms, server request kinds, ad placement
 * relative to a level, client-side actions and events raised to listeners. Each enum starts with
 * an Undefined or Client_Unknown member at 0, so an unset field of any of these types reads as
 * that member.
 */
namespace Assets.IxdeDex.Shared.Helpers
{
    using Assets.IxdeDex.Shared.Common;

    public enum DownloadTypeEnum
    {
        Undefined,
        CrossPromoWindow,
        AdCampaigns,
        AdButtons
    }

    public enum PlatformTypeEnum
    {
        Undefined,
        /// <summary>
        /// Undefined carries no Info attribute, unlike the four platform members, so a lookup of
        /// that attribute on Undefined finds nothing.
        /// </summary>
        [Info("googleplay")]
        GooglePlay,
        [Info("amazon")]
        Amazon,
        [Info("ipad")]
        IPad,
        [Info("iphone")]
        IPhone
    }

    public enum RequestTypeEnum
    {
        Undefined,
        Authorization,
        GetAdCampaigns,
        GetCurrency,
        SynchronizeCurrency,
        MegreProfile,
        LevelCompleted,
        ReadBanner
    }

    public enum UCP_AdCampaignLocationTypeEnum
    {
        Undefined,
        /// <summary>
        /// Before and After also carry Info strings; their values are 1 and 2 because Undefined
        /// takes 0.
        /// </summary>
        [Info("before")]
        Before,
        [Info("after")]
        After
    }

    /// <summary>
    /// Members are numbered 0 to 11 in declaration order, so inserting one shifts the value of
    /// every member that follows.
    /// </summary>
    public enum UCP_ClientAppEventEnum
    {
        Client_Unknown,
        Client_DoLevelCompleted,
        Client_DoLevelStarted,
        Client_DoReadCampaign,
        Client_DoLogin,
        Client_DoLogout,
        Client_DoGetCurrency,
        Client_DoModifyCurrency,
        Client_DoSynchronizeCurrency,
        Client_DoSynchronizeCurrencyInProgress,
        Client_DoGetAdCampaigns,
        Client_DoGetWebContent
    }

    public enum UCP_EventEnum
    {
        Undefined,
        CurrencyChanged,
        CampaignsReceived,
        CpWindowDownloaded,
        AdCampaignsDownloaded,
        AdCampaignButtonsDownloaded,
        BannerRead,
        AuthorizationStatusChanged,
        ProfileMerged,
        UcpButtonVisibilityStateChanged,
        UcpButtonIconChanged,
        OpenWebPage
    }
}
