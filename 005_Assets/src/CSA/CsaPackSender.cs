using System;
using System.Collections.Generic;
using System.IO;
using CalveVel.Helpers.Http;
using Common;

namespace CSA
{
    /// <summary>
    /// Uploads a closed pack's files to the game's server through the uploader, one queued pack at
    /// a time. A pack whose upload fails stays first in the queue and goes again with the next send.
    /// </summary>
    public class CsaPackSender : ICsaPackSender
    {
        private readonly IHttpUploader _uploader;
        private readonly IWebClient _webClient;
        private readonly List<UploadQueueItem> _queue = new List<UploadQueueItem>();
        private bool _failed;

        public CsaPackSender(IHttpUploader uploader, IWebClient webClient)
        {
            _uploader = uploader;
            _webClient = webClient;
            _uploader.SetInnerManagerCallback(UploadNext);
        }

        public void Send(ICoroutine coroutine, ICsaPack pack, Action preSendAction, Action<bool> onCompleteAction)
        {
            preSendAction();
            UploadQueueItem item = null;
            item = new UploadQueueItem(null, Directory.GetFiles(pack.CurDirectory), null, result =>
            {
                _failed = result.ResponseState != HttpResult.ResponseStatesEnum.OK;
                if (!_failed)
                {
                    _queue.Remove(item);
                }
                onCompleteAction(!_failed);
            }, null, null, pack, _webClient.XsfUrl);
            _queue.Add(item);
            _failed = false;
            UploadNext();
        }

        private void UploadNext()
        {
            if (!_failed && _queue.Count > 0 && !_uploader.IsBusy())
            {
                _uploader.ProcessUploadQueueItem(_queue[0]);
            }
        }
    }
}
