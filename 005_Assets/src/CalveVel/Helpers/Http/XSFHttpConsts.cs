namespace CalveVel.Helpers.Http
{
    /// <summary>
    /// Timings of the uploader and the server it sends to.
    /// </summary>
    public class XSFHttpConsts
    {
        public const float WWW_WHILE_TIMEOUT = 0.1f;
        public const float TIMEOUT = 30f;

        /// <summary>
        /// The item's server address; the web client's ends with a slash, so the upload path is added to it.
        /// </summary>
        public string GetServerUrl(string serverUrl)
        {
            return serverUrl;
        }
    }
}
