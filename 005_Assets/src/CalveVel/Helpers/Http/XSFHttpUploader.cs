/*
 * Builds multipart/form-data POST bodies and sends them through Unity WWW requests driven by
 * coroutines, reporting the outcome as an HttpResult. One queue item at a time is handled: raw
 * bytes, a single local file, or a list of local files uploaded one after another, each followed
 * by a JSON check of the server reply. State such as the accumulated response and error text, the
 * file index, the live request and the busy flag lives in fields shared by every coroutine. A
 * watchdog coroutine runs beside each request; if the request outlives the timeout, it disposes it
 * and aborts the upload. Whichever ends the item, InvokeCallbacks hands the result to the item's
 * callback and then to the manager callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Boomlagoon.JSON;
using UnityEngine;

namespace CalveVel.Helpers.Http
{

    public class XSFHttpUploader : IHttpUploader
    {
        /// <summary>
        /// Called with uploadProgress in the 0..1 range whenever it has moved by more than 0.01
        /// since the last report.
        /// </summary>
        private Action<float> _fileProgressCallback;
        /// <summary>
        /// Called after each file of a multi-file item with the fraction done; for 4 files it gets
        /// 0.25, 0.5, 0.75, 1.
        /// </summary>
        private Action<float> _folderProgressCallback;
        /// <summary>
        /// Set only by UploadFiles; InvokeCallbacks calls it to move to the next file while the
        /// list is not finished.
        /// </summary>
        private Action _innerUploadCallback;
        private Action _innerManagerCallback;
        /// <summary>
        /// Non-null only in multi-file mode; InvokeCallbacks treats null as "item finished", which
        /// is why AbortThread clears it.
        /// </summary>
        private string[] _fileLinksList;
        /// <summary>
        /// Index of the next file in _fileLinksList, and after UploadFileCallback also the count of
        /// files already processed.
        /// </summary>
        private int _filesCount;
        private bool _isBusy;
        /// <summary>
        /// Accumulates "Uploaded :" lines for each successful file; in data mode it starts out
        /// holding the file name.
        /// </summary>
        private string _serverResponse;
        /// <summary>
        /// Any non-empty value makes InvokeCallbacks report an error; errors from several files are
        /// appended together.
        /// </summary>
        private string _errorResponse;
        /// <summary>
        /// Written by MakeWwwRequest and polled by the upload coroutines; the watchdog compares
        /// against it to tell whether its own request is still the current one.
        /// </summary>
        private WWW _currentRequest;
        private string _currentCoroutineMethod;
        private Coroutine _currentCoroutine;
        private UploadQueueItem _currentItem;
        /// <summary>
        /// Set when a watchdog starts and cleared only when one fires, so InvokeCallbacks reads it
        /// to pick the exception type.
        /// </summary>
        private bool _isDisposeRunning;
        /// <summary>
        /// Shared by all watchdogs: set on completion so any waiting watchdog exits without
        /// disposing; cleared again when the next request starts.
        /// </summary>
        private bool _stopDisposeRunning;

        private readonly Common.ICoroutine _coroutine;
        private readonly XSFHttpConsts _httpConsts;

        public XSFHttpUploader(Common.ICoroutine coroutine, XSFHttpConsts httpConsts)
        {
            _coroutine = coroutine;
            _httpConsts = httpConsts;
        }

        private XSFHttpConsts XSFHttpConsts
        {
            get { return _httpConsts; }
        }

        public void SetInnerManagerCallback(Action callback)
        {
            _innerManagerCallback = callback;
        }

        public bool IsBusy()
        {
            return _isBusy;
        }

        /// <summary>
        /// Entry point: the caller should check IsBusy first, because starting an item overwrites
        /// the fields of any upload still running.
        /// </summary>
        public void ProcessUploadQueueItem(UploadQueueItem currentItem)
        {
            _currentItem = currentItem;
            StartHttpThreadDelegate();
        }

        private void StartHttpThreadDelegate()
        {
            // Mode is chosen by which item field is set: UploadData wins over FileUrls, and
            // FileUrl alone means a single local file.
            if (_currentItem != null)
            {
                // Must run before any upload starts; it sets _isBusy and clears the list, counter
                // and texts left by the previous item.
                ReInitVariables();

                if (_currentItem.UploadData != null)
                {
                    UploadData(_currentItem.FileUrl, _currentItem.UploadData, _currentItem.FileProgressCallback);
                }
                else if (_currentItem.FileUrls != null)
                {
                    UploadFiles(_currentItem.FileUrls, _currentItem.FileProgressCallback, _currentItem.FolderProgressCallback);
                }
                else
                {
                    UploadFile(_currentItem.FileUrl, _currentItem.FileProgressCallback);
                }
            }
        }

        private void UploadFile(string localFileName, Action<float> fileProgressCallback)
        {
            _fileProgressCallback = fileProgressCallback;
            _currentCoroutineMethod = "StartUploadFile";
            _currentCoroutine = _coroutine.StartCoroutine(StartUploadFile(localFileName));
        }

        private void UploadData(string fileName, byte[] dataBytes, Action<float> fileProgressCallback)
        {
            _fileProgressCallback = fileProgressCallback;
            // The name travels to StartUploadData through _serverResponse, and later success lines
            // are appended to it, so the reported response begins with this name.
            _serverResponse = fileName;
            _currentCoroutineMethod = "StartUploadData";
            _currentCoroutine = _coroutine.StartCoroutine(StartUploadData(dataBytes));
        }

        private void UploadFiles(string[] localFileNames, Action<float> fileProgressCallback, Action<float> folderProgressCallback)
        {
            _fileProgressCallback = fileProgressCallback;
            _folderProgressCallback = folderProgressCallback;
            _innerUploadCallback = UploadFileCallback;
            _fileLinksList = localFileNames;
            _currentCoroutineMethod = "StartUploadFile";
            // Starts with the first file (index 0 after ReInitVariables); each later file is
            // started from UploadFileCallback.
            _currentCoroutine = _coroutine.StartCoroutine(StartUploadFile(_fileLinksList[_filesCount]));
        }

        private void ReInitVariables()
        {
            _filesCount = 0;
            _fileLinksList = null;
            _serverResponse = string.Empty;
            _errorResponse = string.Empty;
            _isBusy = true;
            _fileProgressCallback = null;
            _folderProgressCallback = null;
        }

        /// <summary>
        /// Builds and sends one file; every exit calls InvokeCallbacks, so in multi-file mode a
        /// missing or failed file still advances to the next one.
        /// </summary>
        private IEnumerator StartUploadFile(string obj)
        {
            string localFilePath = obj;

            //проверка на существование файла
            if (!File.Exists(localFilePath))
            {
                // A missing file is recorded as an error, not thrown; the item still ends with an
                // Error result.
                _errorResponse += "UPLOAD_ERROR" + "\r\n" + "Could not find file \"" + localFilePath + "\"" + "\r\n" + "UPLOAD_ERROR";
                InvokeCallbacks();
                yield break;
            }

            string descriptFileName = Path.GetFileNameWithoutExtension(localFilePath);
            var localFileName = Path.GetFileName(localFilePath);
            if (localFileName != null)
            {
                if (descriptFileName != null)
                {
                    //получаем имя файла для дескриптора и заменяем в нём пробелы
                    descriptFileName = descriptFileName.Replace(" ", "_");
                    //получаем "путь" файла
                    string relativeFilePath = GetRelativeFilePath(obj);

                    using (MemoryStream requestStream = new MemoryStream())
                    {
                        Dictionary<string, string> headers = new Dictionary<string, string>();
                        try
                        {
                            // Current tick count in hex serves as the multipart boundary, so two
                            // bodies built in different ticks get different boundaries.
                            string boundary = DateTime.Now.Ticks.ToString("x"); //получаем временную метку

                            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");

                            headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);

                            var fileStream = new FileStream(localFilePath, FileMode.Open, FileAccess.Read);
                            // Hashing reads the stream to its end, which is why its position is
                            // reset to 0 before the copy below.
                            CreateUploadFileDescription(requestStream, boundaryBytes, descriptFileName, relativeFilePath, localFileName, GetMd5Hash(fileStream));

                            fileStream.Position = 0;
                            byte[] buffer = new byte[1024];
                            int bytesRead;

                            // Copies in 1 KB chunks until Read returns 0; the last Write of 0
                            // bytes adds nothing.
                            do
                            {
                                bytesRead = fileStream.Read(buffer, 0, buffer.Length);
                                requestStream.Write(buffer, 0, bytesRead);
                            } while (bytesRead > 0);

                            fileStream.Close();

                            //формирование байтов для термируюещего сообщения
                            byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

                            // The closing boundary ends with "--", marking the last part of the
                            // multipart body.
                            requestStream.Write(trailer, 0, trailer.Length);
                            //закрываем MemoryStream
                            requestStream.Close();
                        }
                        catch (Exception e)
                        {
                            _errorResponse += "UPLOAD_ERROR: " + e + ":UPLOAD_ERROR";
                            InvokeCallbacks();
                            yield break;
                        }

                        // Unity runs a started coroutine up to its first yield at once, so
                        // MakeWwwRequest has already assigned _currentRequest when the loop below
                        // reads it.
                        _coroutine.StartCoroutine(MakeWwwRequest(XSFHttpConsts.GetServerUrl(_currentItem.ServerUrl) + "upload", requestStream.ToArray(), headers));

                        while (!_currentRequest.isDone)
                        {
                            yield return new WaitForSeconds(XSFHttpConsts.WWW_WHILE_TIMEOUT);
                        }
                    }
                    // Runs only when the request finished; if the watchdog timed out, AbortThread
                    // has stopped this coroutine before this point.
                    ProcessUploadResult();
                }

                InvokeCallbacks();
            }
        }

        /// <summary>
        /// Same body layout as StartUploadFile, but the hash and payload come from the byte array
        /// and no file access is needed.
        /// </summary>
        private IEnumerator StartUploadData(byte[] dataBytes)
        {
            string fileName = _serverResponse;

            string descriptFileName = Path.GetFileNameWithoutExtension(fileName);
            var localFileName = Path.GetFileName(fileName);
            if (localFileName != null)
            {
                if (descriptFileName != null)
                {
                    descriptFileName = descriptFileName.Replace(" ", "_");
                    string relativeFilePath = GetRelativeFilePath(fileName);
                    using (MemoryStream requestStream = new MemoryStream())
                    {
                        Dictionary<string, string> headers = new Dictionary<string, string>();
                        try
                        {
                            string boundary = DateTime.Now.Ticks.ToString("x");
                            byte[] boundaryBytes = Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                            headers.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
                            CreateUploadFileDescription(requestStream, boundaryBytes, descriptFileName, relativeFilePath, localFileName, GetMd5Hash(dataBytes));
                            // Raw bytes follow the part header written by
                            // CreateUploadFileDescription directly, with no further encoding.
                            requestStream.Write(dataBytes, 0, dataBytes.Length);

                            byte[] trailer = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
                            requestStream.Write(trailer, 0, trailer.Length);
                            requestStream.Close();
                        }
                        catch (Exception e)
                        {
                            _errorResponse += "UPLOAD_ERROR: " + e + ":UPLOAD_ERROR";
                            InvokeCallbacks();
                            yield break;
                        }

                        _coroutine.StartCoroutine(MakeWwwRequest(XSFHttpConsts.GetServerUrl(_currentItem.ServerUrl) + "upload", requestStream.ToArray(), headers));

                        while (!_currentRequest.isDone)
                        {
                            yield return new WaitForSeconds(XSFHttpConsts.WWW_WHILE_TIMEOUT);
                        }
                    }

                    ProcessUploadResult();
                }

                InvokeCallbacks();
            }
        }

        /// <summary>
        /// Keeps everything up to and including the last forward slash; "dir/sub/a.txt" gives
        /// "dir/sub/", and a name with no slash (backslashes are not split) gives "/".
        /// </summary>
        private string GetRelativeFilePath(string fileName)
        {
            string relativeFilePath = "/";
            if (fileName.IndexOf("/", StringComparison.Ordinal) != -1)
            {
                relativeFilePath = fileName.Substring(0, fileName.LastIndexOf("/", StringComparison.Ordinal) + 1);
            }
            return relativeFilePath;
        }

        /// <summary>
        /// Stops the upload coroutine and nulls the file list so InvokeCallbacks finishes the item
        /// instead of starting the next file.
        /// </summary>
        public void AbortThread()
        {
            _coroutine.StopCoroutine(_currentCoroutine);
            _fileLinksList = null;
        }

        /// <summary>
        /// Advances the multi-file loop: with 3 files, the first call sets the count to 1, reports
        /// 0.333 and starts file index 1; the third call sets it to 3, reports 1 and finishes the
        /// item.
        /// </summary>
        private void UploadFileCallback()
        {
            _filesCount++;

            if (_folderProgressCallback != null)
            {
                _folderProgressCallback(1f * _filesCount / (1f * _fileLinksList.Length));
            }

            if (_filesCount != _fileLinksList.Length)
            {
                _currentCoroutineMethod = "StartUploadFile";
                _currentCoroutine = _coroutine.StartCoroutine(StartUploadFile(_fileLinksList[_filesCount]));
            }
            else
            {
                InvokeCallbacks();
            }
        }

        private void InvokeCallbacks()
        {
            // A null list means single-file, data or aborted mode; otherwise the item is finished
            // only once every file has been counted.
            if (_fileLinksList == null || _filesCount == _fileLinksList.Length)
            {
                if (_currentItem.ResponseCallback != null)
                {
                    HttpResult result;

                    if (_errorResponse.Length > 0)
                    {
                        // Exception type follows _isDisposeRunning: it is false only after a
                        // watchdog timeout, giving TimeoutException; any other error gives
                        // HttpException.
                        var exception = !_isDisposeRunning
                            ? new XSFHttpResultException(XSFHttpResultException.XSFHttpResultExceptionType.TimeoutException,
                                _errorResponse)
                            : new XSFHttpResultException(XSFHttpResultException.XSFHttpResultExceptionType.HttpException,
                                _errorResponse);

                        result = new HttpResult(HttpResult.ResponseStatesEnum.Error, _serverResponse, exception, _currentItem.ClientRequestObject, string.Empty, _currentRequest != null ? _currentRequest.error : string.Empty);
                    }
                    else
                    {
                        result = new HttpResult(HttpResult.ResponseStatesEnum.OK, _serverResponse, null, _currentItem.ClientRequestObject, string.Empty, _currentRequest.error);
                    }

                    _currentItem.ResponseCallback(result);
                }

                // Tells any waiting watchdog to exit, then frees the uploader before the manager
                // callback, so that callback may start the next item at once.
                SetDisposeTimer(false);
                _isBusy = false;

                if (_innerManagerCallback != null)
                {
                    _innerManagerCallback();
                }
            }
            else if (_innerUploadCallback != null)
            {
                _innerUploadCallback();
            }
        }
        /// <summary>
        /// Получение хеша файла по MD5
        /// </summary>
        private string GetMd5Hash(byte[] dataBytes)
        {
            return GetMd5Hash(null, dataBytes);
        }
        /// <summary>
        /// Получение хеша файла по MD5
        /// </summary>
        private string GetMd5Hash(FileStream fileStream, byte[] dataBytes = null)
        {
            var md5 = new MD5CryptoServiceProvider();
            byte[] retVal;

            if (fileStream != null)
            {
                retVal = md5.ComputeHash(fileStream);
            }
            else if(dataBytes != null)
            {
                retVal = md5.ComputeHash(dataBytes);
            }
            else
            {
                return null;
            }

            var sb = new StringBuilder();
            for (int i = 0, length = retVal.Length; i < length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }

            return sb.ToString();
        }        
        /// <summary>
        /// Формирование описания для передачи заргузчику.
        /// Описание файла загружаемого на сервер формируется по формату JSON
        ///{path:"путь к файлу", filename:"имя файла", checksum:"контрольная сумма"}
        /// Path-путь к файлу на сервере
        /// filename-имя файла
        /// checksum-контрольная сумма, для проверки целостности файла при загрузке
        /// </summary>
        private void CreateUploadFileDescription(MemoryStream requestStream, byte[] boundaryBytes, string descriptFileName, string relativeFilePath, string localFileName, string md5StringBuilder)
        {
            //формирование в соответсвии с шаблоном
            requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            // Doubled braces escape literal braces, so a file "a b.txt" in "/" gives the body
            // {"a_b": {"path": "/", "filename": "a b.txt", "checksum": "..."}}.
            string descriptFormat = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{{\"{1}\": {{\"path\": \"{2}\", \"filename\": \"{3}\", \"checksum\": \"{4}\"}}}}";
            string fileDescript = string.Format(descriptFormat, "descr", descriptFileName, relativeFilePath, localFileName, md5StringBuilder);
            //кодируем в ASCII
            byte[] formItemBytes = Encoding.ASCII.GetBytes(fileDescript);
            //добавляем в MemoryStream
            requestStream.Write(formItemBytes, 0, formItemBytes.Length);

            //формирование в соответсвии с шаблоном
            requestStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            // Header of the file part; the payload written by the caller follows right after the
            // blank line that ends it.
            string headerFormat = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n\r\n";
            string header = string.Format(headerFormat, descriptFileName, localFileName);
            //кодируем в ASCII
            byte[] headerBytes = Encoding.ASCII.GetBytes(header);
            //добавляем в MemoryStream
            requestStream.Write(headerBytes, 0, headerBytes.Length);
        }

        /// <summary>
        /// Each call creates a new request and starts its own watchdog, then only reports progress;
        /// the caller polls the same request to know when it has finished.
        /// </summary>
        private IEnumerator MakeWwwRequest(string url, byte[] postData, Dictionary<string, string> headers)
        {
            float currentRequestProgress = 0f;
            _currentRequest = new WWW(url, postData, headers);
            SetDisposeTimer(true);
            while (!_currentRequest.isDone)
            {
                if (_fileProgressCallback != null)
                {
                    // Progress is forwarded only when it moves by more than 0.01, so a slowly
                    // advancing upload reports about a hundred times at most.
                    if (Mathf.Abs(currentRequestProgress - _currentRequest.uploadProgress) > 0.01)
                    {
                        currentRequestProgress = _currentRequest.uploadProgress;
                        _fileProgressCallback(currentRequestProgress);
                    }
                }

                yield return new WaitForSeconds(XSFHttpConsts.WWW_WHILE_TIMEOUT);
            }
        }

        private void ProcessUploadResult()
        {
            // Success needs no transport error, a reply that parses as JSON, and an "rc" field
            // equal to 0; anything else is appended to the error text.
            if (string.IsNullOrEmpty(_currentRequest.error))
            {
                try
                {
                    JSONObject jsonObject = JSONObject.Parse(_currentRequest.text);
                    if (jsonObject["rc"] != null && (int)jsonObject["rc"].Number == 0)
                    {
                        _serverResponse += "Uploaded :" + _currentRequest.text + "\r\n";
                    }
                    else
                    {
                        _errorResponse += "UPLOAD_ERROR" + "\r\n" + _currentRequest.error + "\r\n" + "UPLOAD_ERROR";
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    _errorResponse += "UPLOAD_ERROR" + "\r\n" + _currentRequest.error + "\r\n" + "UPLOAD_ERROR";
                }
            }
            else
            {
                _errorResponse += "UPLOAD_ERROR" + "\r\n" + _currentRequest.error + "\r\n" + "UPLOAD_ERROR";
            }
        }

        /// <summary>
        /// true starts a watchdog with the given timeout, or with XSFHttpConsts.TIMEOUT when left
        /// at -1; false tells running watchdogs to stop.
        /// </summary>
        private void SetDisposeTimer(bool flag, float timeout = -1f)
        {
            if (flag)
            {
                _stopDisposeRunning = false;
                _coroutine.StartCoroutine(DisposeCurrentRequest(timeout < 0 ? XSFHttpConsts.TIMEOUT : timeout));
            }
            else
            {
                _stopDisposeRunning = true;
            }
        }

        private IEnumerator DisposeCurrentRequest(float timeout)
        {
            _isDisposeRunning = true;
            // Each request has its own watchdog, which ends once a later request replaces it.
            var request = _currentRequest;
            // Time is counted in polling steps, so the actual wait is the timeout rounded up to a
            // multiple of WWW_WHILE_TIMEOUT.
            var timeoutCounter = 0f;
            while (!_stopDisposeRunning && request == _currentRequest && timeoutCounter < timeout)
            {
                timeoutCounter += XSFHttpConsts.WWW_WHILE_TIMEOUT;
                yield return new WaitForSeconds(XSFHttpConsts.WWW_WHILE_TIMEOUT);
            }

            // Completion, or a newer request, ends the watchdog quietly; only a real timeout
            // continues below.
            if (_stopDisposeRunning || request != _currentRequest)
            {
                yield break;
            }

            if (_currentRequest != null)
            {
                _currentRequest.Dispose();
            }
            // Replaces, not appends, any earlier error text, so the result reports only the
            // timeout.
            _errorResponse = "Timeout error: request is too long";
            // Clearing the file list here makes the InvokeCallbacks call below end the whole item,
            // even in the middle of a file list.
            AbortThread();
            _isDisposeRunning = false;
            InvokeCallbacks();
        }


    }
}
