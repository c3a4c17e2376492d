/*
 * Declares the data shapes passed between the client application and this layer: campaign
 * descriptions, application event data, login state, fixed settings, byte-level file I/O and the
 * UCP_IEventIdentifier event payload.
 */
namespace Assets.IxdeDex.Shared.Interfaces
{
    using Assets.IxdeDex.Shared.Common;
    using Assets.IxdeDex.Shared.Helpers;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// ID and UrlBanner are read-only, while ShowBannerPolicy and LocalPathBanner have setters, so
    /// code holding the interface can assign a policy and a local file path after the object is
    /// created.
    /// </summary>
    public interface UCP_IAdCampaignDescription
    {
        string ID { get; }

        UCP_IShowBannerPolicy ShowBannerPolicy { get; set; }

        string UrlBanner { get; }

        string LocalPathBanner { get; set; }
    }

    public interface UCP_IApplicationEventIdentifier
    {
        int CurrencyCount { get; }

        string AdCampaignId { get; }

        int Score { get; }

        int LevelNumber { get; }

        int Time { get; }
    }

    /// <summary>
    /// T must be UCP_AppEventArgsGeneric&lt;object&gt; or derive from it, so subscribers receive at
    /// least that argument type.
    /// </summary>
    public interface UCP_IApplicationEventsPublisher<T> where T : UCP_AppEventArgsGeneric<object>
    {
        event EventHandler<T> ApplictaionEventChanged;
    }

    public interface UCP_IClientDependenciesDynamic
    {
        string AccessToken { get; }

        string IDFromCalveVel { get; }

        bool IsLogged { get; }
    }

    public interface UCP_IClientDependenciesStatic
    {
        string PathWebContentStorage { get; }

        string UrlAutorization { get; }

        string UrlUCPHost { get; }
    }

    /// <summary>
    /// Works on whole byte arrays: WriteAllBytes and ReadAllBytes move a file's full contents in
    /// one call.
    /// </summary>
    public interface UCP_IClientIO
    {
        void CreateDirectory(string dirPath);

        void DeleteDirectory(string dirPath);

        bool DirectoryExists(string dirPath);

        bool FileExists(string filePath);

        void WriteAllBytes(string filePath, byte[] contents);

        byte[] ReadAllBytes(string filePath);
    }

    public interface UCP_IDestroy
    {
        void Destroy();
    }

    public interface UCP_IEventIdentifier
    {
        int CurrencyCount { get; }

        int CurrencyCountChanged { get; }

        string CampaignUri { get; }

        string CampaignId { get; }

        bool Authorized { get; }

        bool UcpButtonState { get; }

        StructUcpButtonTextures UcpButtonTextures { get; }

        List<UCP_IAdCampaignDescription> AdCampaignDescriptions { get; }

        List<StructUcpButtonTextures> ButtonsTextures { get; }
    }

    /// <summary>
    /// The constraint ties T to UCP_EventArgsGeneric&lt;UCP_IEventIdentifier&gt;, the same payload
    /// used by the Changed events in UCP_ILogInOut and the other interfaces.
    /// </summary>
    public interface UCP_IEventsPublisher<T> where T : UCP_EventArgsGeneric<UCP_IEventIdentifier>
    {
        event EventHandler<T> PluginEventChanged;
    }
}
