using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Prepares a save to leave the device: without what names the player, as JSON text.
    /// </summary>
    public static class ProfileManager
    {
        private static readonly string[] UserRelatedFields = { "player_name" };

        public static Dictionary<string, object> RemoveUserRelatedFields(Dictionary<string, object> save)
        {
            var result = new Dictionary<string, object>(save);
            foreach (var field in UserRelatedFields)
            {
                result.Remove(field);
            }
            return result;
        }

        /// <summary>
        /// The save as JSON, its string fields escaped by the encoder.
        /// </summary>
        public static string EscapeStringFields(Dictionary<string, object> save)
        {
            return MiniJSON.jsonEncode(save);
        }
    }
}
