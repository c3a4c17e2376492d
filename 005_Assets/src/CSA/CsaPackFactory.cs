/*
 * Holds the writer factory, message wrapper and cleanup rules once, and builds a CsaPack for any
 * directory with them. Every pack built here shares the same dependency instances, including the
 * same rules list object.
 */
using System;
using System.Collections.Generic;

namespace CSA
{
    public class CsaPackFactory : ICsaPackFactory
    {
        private readonly IMultiFileWriterFactory _logFileWriterFactory;
        private readonly List<ICleanUpRule> _cleanUpRules;
        private readonly Func<string, string> _messageWrapper;

        public CsaPackFactory(IMultiFileWriterFactory logFileWriterFactory, Func<string, string> messageWrapper, List<ICleanUpRule> cleanUpRules)
        {
            _cleanUpRules = cleanUpRules;
            _logFileWriterFactory = logFileWriterFactory;
            _messageWrapper = messageWrapper;
        }

        public ICsaPack BuildCsaPack(string directory)
        {
            return new CsaPack(directory,
                _logFileWriterFactory,
                _messageWrapper,
                _cleanUpRules);
        }
    }
}
