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
            Response = response;
            Exception = exception;
            ClientRequestObject = clientRequestObject;
            Url = url;
            Error = error;
        }

        public ResponseStatesEnum ResponseState { get; }
        public string Response { get; }
        public Exception Exception { get; }
        public object ClientRequestObject { get; }
        public string Url { get; }
        public string Error { get; }
    }
}
