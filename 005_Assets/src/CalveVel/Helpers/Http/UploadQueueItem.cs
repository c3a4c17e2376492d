using System;

namespace CalveVel.Helpers.Http
{
    /// <summary>
    /// An UploadQueueItem holds all the needed data to process a file or a folder of files that has to be uploaded to the XSFramework. 
    /// </summary>
    public class UploadQueueItem
    {
        internal string FileUrl;
        internal string[] FileUrls;
        internal byte[] UploadData;
        internal Action<HttpResult> ResponseCallback;
        internal Action<float> FileProgressCallback;
        internal Action<float> FolderProgressCallback;
        /// <summary>
        /// This is held as a plain object with no type checks.
        /// </summary>
        internal object ClientRequestObject;
        internal string ServerUrl;

        /// <summary>
        /// Nothing is validated or copied, so the arrays and callbacks stay shared with the caller.
        /// Any argument may be null, and the file path, path list and raw data are stored side by
        /// side, not as exclusive choices.
        /// </summary>
        public UploadQueueItem(string fileUrl, string[] fileUrls, byte[] dataBytes, Action<HttpResult> responseCallback, Action<float> fileProgressCallback, Action<float> folderProgressCallback, object crObject, string serverUrl)
        {
            FileUrl = fileUrl;
            FileUrls = fileUrls;
            UploadData = dataBytes;
            ResponseCallback = responseCallback;
            FileProgressCallback = fileProgressCallback;
            FolderProgressCallback = folderProgressCallback;
            ClientRequestObject = crObject;
            ServerUrl = serverUrl;
        }
    }
}
