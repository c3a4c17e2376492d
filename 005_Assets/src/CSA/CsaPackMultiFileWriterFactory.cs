/*
 * Stores the message and file-name wrappers, a maximum file size and a file prefix. For each
 * directory and current file path it builds a CsaPackMultiFileWriter with that configuration.
 */
using System;

namespace CSA
{
    public class CsaPackMultiFileWriterFactory : IMultiFileWriterFactory
    {
        private readonly int _maxFileSize;
        private readonly Func<string, string> _messageWrapper;
        private readonly Func<string, string> _fileNameWrapper;
        private readonly string _filePrefix;

        public CsaPackMultiFileWriterFactory(Func<string, string> messageWrapper, Func<string, string> fileNameWrapper, int maxFileSize, string filePrefix)
        {
            _maxFileSize = maxFileSize;
            _messageWrapper = messageWrapper;
            _fileNameWrapper = fileNameWrapper;
            _filePrefix = filePrefix;
        }

        public IMultiFileWriter BuildMultiFileWriter(string directory, string currentFilePath)
        {
            return new CsaPackMultiFileWriter(directory, _filePrefix, _maxFileSize, _messageWrapper, _fileNameWrapper, currentFilePath);
        }
    }
}
