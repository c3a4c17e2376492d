using System;

namespace CalveVel.Helpers.Http
{
    /// <summary>
    /// The outcome of one upload, handed to the item's response callback.
    /// </summary>
    public class HttpResult
    {
        public enum ResponseStatesEnum
        {
            OK,
            Error
        }

        public HttpResult(ResponseStatesEnum responseState, string response, Exception exception, object clientRequestObject, string url, string error)
        {
            ResponseState = responseState;
        }

        public ResponseStatesEnum ResponseState { get; }
    }
}
