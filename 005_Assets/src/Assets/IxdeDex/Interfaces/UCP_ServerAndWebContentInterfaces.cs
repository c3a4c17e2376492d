/*
 * Declares the contracts for a server-backed login, currency and ad-campaign layer, and for
 * helpers that fetch and rewrite web content. Several of these interfaces raise a Changed event
 * whose argument wraps a UCP_IEventIdentifier, so listeners for login, currency and banner changes
 * can share one handler shape. Server replies are typed as UCP_IServerResponseData. That type
 * carries a currency value and campaign descriptions, and the descriptions have the same element
 * type that UCP_IWebContentBannerManager.SetBannersData accepts.
 */
namespace Assets.IxdeDex.Interfaces
{
    using Assets.IxdeDex.Shared.Common;
    using Assets.IxdeDex.Shared.Helpers;
    using Assets.IxdeDex.Shared.Interfaces;
    using Assets.IxdeDex.Shared.WebContentHelpers;
    using System;
    using System.Collections.Generic;

    public interface UCP_ILogInOut
    {
        event EventHandler<UCP_ServerEventArgsGeneric<UCP_IServerResponseData>> Complete;

        event EventHandler<UCP_EventArgsGeneric<UCP_IEventIdentifier>> Changed;

        /// <summary>
        /// Returns a bool, while Logout returns nothing; UCP_IServerResponseData appears only on
        /// the Complete event, so callers that need that reply data must subscribe there.
        /// </summary>
        bool Login();

        void Logout();

        string FacebookId { get; }
    }

    public interface UCP_IServerErrorData
    {
        string ErrorMessage { get; }

        int CurrencyValue { get; }
    }

    public interface UCP_IServerResponseData
    {
        /// <summary>
        /// Every class already inherits a public ToString from object, so an implementer satisfies
        /// this member without writing its own.
        /// </summary>
        string ToString();

        StructIdFromServer IdFromServer { get; }

        string FacebookId { get; }

        int CurrencyValue { get; }

        /// <summary>
        /// Both campaign collections here are IEnumerable, but UCP_IEventIdentifier and
        /// SetBannersData use List, so passing them on needs a copy such as ToList().
        /// </summary>
        IEnumerable<UCP_IAdCampaignDescription> AdCampaignDescriptions { get; }

        IEnumerable<UCP_IAdCampaignButton> EntityAdCampaignButtons { get; }

        int CurrencyValueChanged { get; }

        bool CanMergeProfile { get; }
    }

    public interface UCP_IServiceCurrency
    {
        void Init();

        void ModifyCurrencyValue(int value);

        void RunRequestGetCurrency();

        void SynchronizeCurrency();

        void SynchronizeCurrencyInProgress();

        event EventHandler<UCP_EventArgsGeneric<UCP_IEventIdentifier>> Changed;
    }

    public interface UCP_IUriHelper
    {
        void ClearByAgilityPack(string path);

        bool VerifySpecialLinks(string line, ContentTypeEnum contentType);

        string GetHttpLinkFromLine(string line, ContentTypeEnum contentType);

        string GetFileName(string uri, ContentTypeEnum contentType);

        string GetFileNameWithoutExtension(string fileName);

        string GetFileExtension(string fileName);

        string GetScrTemplatedLink(string campaignListFileUri);

        string GetHrefTemplatedLink(string campaignListFileUri, string campaignListStorageDir);

        string ReplaceUrl(string readLine, string url, string fileName, string templatedScrLink, string templatedHrefLink);

        ContentTypeEnum GetContentTypeByFileName(string fileName);

        string GetNonRequestUri(string remotePath);

        /// <summary>
        /// Reports a bool and returns the kind of tag through the out parameter; C# requires the
        /// implementation to assign tag on every return path, including when it returns false.
        /// </summary>
        bool ContainsComment(string line, out HTMLTagSignType tag);
    }

    public interface UCP_IWebContentBannerManager
    {
        event EventHandler<UCP_EventArgsGeneric<UCP_IEventIdentifier>> Changed;

        void SetBannersData(List<UCP_IAdCampaignDescription> descriptions);

        void CheckBannersForShowing(UCP_AdCampaignLocationTypeEnum locationType, int levelNumber);
    }

    /// <summary>
    /// Internal, so only code in the same assembly can name it; it also carries every member of
    /// UCP_IDownloadCompleted.
    /// </summary>
    internal interface UCP_IWebContentLoader : UCP_IDownloadCompleted
    {
        void DownloadContent(UCP_IFolderAndPathStructureBuilder pathBuilder, WebContentEnum contentType);

        void Clear(WebContentEnum contentType);
    }
}
