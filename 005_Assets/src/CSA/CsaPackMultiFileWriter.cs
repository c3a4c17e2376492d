/*
 * Appends each wrapped message to the current file and flushes after every write, then checks the
 * file's length. Once the length reaches maxFileSize, the file is closed, a new unoccupied path is
 * opened and SplitEvent fires. A currentFilePath that is passed in is opened for appending, so
 * logging can go on in an existing file.
 */
using System;
using System.IO;

namespace CSA
{
    /// <summary>
    /// Writes a pack's log to files of at most maxFileSize bytes; a full file is closed and the
    /// writing goes on in a new one.
    /// </summary>
    public class CsaPackMultiFileWriter : IMultiFileWriter
    {
        private readonly string _directory;
        private readonly string _filePrefix;
        private readonly int _maxFileSize;
        private readonly Func<string, string> _messageWrapper;
        private readonly Func<string, string> _fileNameWrapper;
        private StreamWriter _writer;

        public event Action SplitEvent;

        public CsaPackMultiFileWriter(string directory, string filePrefix, int maxFileSize, Func<string, string> messageWrapper, Func<string, string> fileNameWrapper, string currentFilePath)
        {
            _directory = directory;
            _filePrefix = filePrefix;
            _maxFileSize = maxFileSize;
            _messageWrapper = messageWrapper;
            _fileNameWrapper = fileNameWrapper;
            Directory.CreateDirectory(directory);
            // Without a path, a free path is found in the directory from the wrapped prefix.
            Open(currentFilePath ?? FileUtils.GetUnoccupiedFilePath(directory, _fileNameWrapper(_filePrefix)));
        }

        public string CurrentFilePath { get; private set; }

        public void SplitFile()
        {
            _writer.Dispose();
            Open(FileUtils.GetUnoccupiedFilePath(_directory, _fileNameWrapper(_filePrefix)));
            // Fired after the new file is open, so handlers already see the new CurrentFilePath.
            SplitEvent?.Invoke();
        }

        public void WriteLine(string message)
        {
            Write(message + Environment.NewLine);
        }

        public void Write(string message)
        {
            _writer.Write(_messageWrapper(message));
            _writer.Flush();
            // The length in bytes is checked after flushing, so a file can pass the limit by up to
            // one message. For example, with a limit of 1000 and a file at 990, a 50-byte write
            // leaves 1040 bytes and then splits.
            if (_writer.BaseStream.Length >= _maxFileSize)
            {
                SplitFile();
            }
        }

        public void Dispose()
        {
            _writer.Dispose();
        }

        private void Open(string path)
        {
            CurrentFilePath = path;
            _writer = new StreamWriter(path, true);
        }
    }
}
