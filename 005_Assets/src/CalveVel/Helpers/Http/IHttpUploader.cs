using System;

namespace CalveVel.Helpers.Http
{
    /// <summary>
    /// Интерфейс для объекта, который может выполнять загрузку в отдельном потоке
    /// </summary>
    public interface IHttpUploader
    {
        /// <summary>
        /// Sets the callback this uploader keeps for its managing object. IsBusy reports whether it
        /// is already working on an item.
        /// </summary>
        void SetInnerManagerCallback(Action callback);
        bool IsBusy();
        void ProcessUploadQueueItem(UploadQueueItem item);
        void AbortThread();
    }
}
