/*
 * Decides at startup whether bundles should download silently, then raises VariablesLoaded. When
 * the resources manager already has a local copy, or the app is not running on iPhone, the flag
 * stays false and the event fires at once. On iPhone it waits for the server variables loader to
 * preload, then reads the flag from a review settings JSON. Callers should subscribe to
 * VariablesLoaded before calling LoadVariables, since the event can fire synchronously.
 */
using System;

namespace Match3Museum
{
    public class AppleReviewUtils:IAppleReviewUtils
    {
        public bool IsBundleDownloadingSilently { get; set; }
        
        private readonly Common.IResourcesManager _resourcesManager;
        private readonly Common.IPlatformConsts _platformConsts;
        private readonly IServerVariablesLoader _serverVariablesLoader;

        private const string REVIEW_SETTINGS_KEY = "review_settings";

        public AppleReviewUtils(Common.IResourcesManager resourcesManager, Common.IPlatformConsts platformConsts, IServerVariablesLoader serverVariablesLoader)
        {
            _resourcesManager = resourcesManager;
            _platformConsts = platformConsts;
            _serverVariablesLoader = serverVariablesLoader;
        }

        public void LoadVariables()
        {
            // Reset so each load starts from false; only the iPhone path can set it to true.
            IsBundleDownloadingSilently = false;
            if (_resourcesManager.HasLocalCopy)
            {
                OnVariablesLoaded();
                return;
            }

            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
            {
                _serverVariablesLoader.VariablesPreloaded += ServerVariablesLoaderOnVariablesPreloaded;
                _serverVariablesLoader.LoadVariables(true);
            }
            else
            {
                OnVariablesLoaded();
            }
        }

        private void ServerVariablesLoaderOnVariablesPreloaded(object sender, Common.EventArgsGeneric<IDataRepository> e)
        {
            // Unsubscribe first so a later preload does not run this handler again.
            _serverVariablesLoader.VariablesPreloaded -= ServerVariablesLoaderOnVariablesPreloaded;
            
            string platformName = _platformConsts.PlatformName;
            string version = "1.58.1";
            
            // Expected shape: an object keyed by platform name, each holding objects keyed by
            // version string, each with an enabled field; a missing key at any level leaves the
            // flag false.
            string jsonValue = e.SomeObject.Get(REVIEW_SETTINGS_KEY, string.Empty);
            var jsonResult = (System.Collections.Generic.Dictionary<string, object>)Common.MiniJSON.jsonDecode(jsonValue);
            
            if (jsonResult != null && jsonResult.ContainsKey(platformName))
            {
                var versionList = jsonResult[platformName] as System.Collections.Generic.Dictionary<string, object>;
                if (versionList != null && versionList.ContainsKey(version))
                {
                    var valuesList = versionList[version] as System.Collections.Generic.Dictionary<string, object>;
                    if (valuesList != null && valuesList.ContainsKey("enabled"))
                    {
                        // The value goes through ToString, so a JSON boolean true becomes the
                        // string True, which bool.Parse accepts.
                        IsBundleDownloadingSilently = bool.Parse(valuesList["enabled"].ToString());
                    }
                }
            }
            
            UnityEngine.Debug.Log("IsBundleDownloadingSilently == " + IsBundleDownloadingSilently);
            
            OnVariablesLoaded();
        }

        public event EventHandler VariablesLoaded;
        
        private void OnVariablesLoaded()
        {
            EventHandler handler = VariablesLoaded;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
