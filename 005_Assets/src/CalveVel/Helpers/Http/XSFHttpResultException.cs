namespace CalveVel.Helpers.Http
{
    /// <summary>
    /// Exception that holds the type of XSFHttpResult Exception along with a custom message. 
    /// </summary>
    public class XSFHttpResultException : System.Exception
    {
        /// <summary>
        /// The message goes to System.Exception unchanged, and the type is kept separately so
        /// callers can branch on it without parsing text.
        /// </summary>
        public XSFHttpResultException(XSFHttpResultExceptionType type, string message) : base(message)
        {
            Type = type;
        }

        /// <summary>
        /// The internal setter lets this assembly reclassify the exception after it is built.
        /// </summary>
        public XSFHttpResultExceptionType Type { get; internal set; }

        public enum XSFHttpResultExceptionType
        {
            /// <summary>
            /// Bad HttpResult status and Exception. 
            /// </summary>
            HttpException = 0,
            /// <summary>
            /// Exception is from a TimeoutException
            /// </summary>
            TimeoutException = 1,
            /// <summary>
            /// Exception is from a User Cancel
            /// </summary>
            UserCancel = 2
        }
    }
}
