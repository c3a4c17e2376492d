/*
 * Stores the community page address from each VariablesLoaded event and opens it with the
 * platform's URL handler.
 */
using UnityEngine;

namespace Match3Museum
{
    /// <summary>
    /// Opens the community page the server variable "facebook_community_url" names.
    /// </summary>
    public class SocialManager : ISocialManager
    {
        private string _communityUrl = string.Empty;

        public SocialManager(IServerVariablesLoader serverVariablesLoader)
        {
            // Only VariablesLoaded updates the address, not VariablesPreloaded. A missing key
            // gives an empty string.
            serverVariablesLoader.VariablesLoaded += (sender, e) => _communityUrl = e.SomeObject.Get("facebook_community_url", string.Empty);
        }

        public void OpenCommunityPage()
        {
            Application.OpenURL(_communityUrl);
        }
    }
}
