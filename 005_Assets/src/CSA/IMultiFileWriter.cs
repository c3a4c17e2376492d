/*
 * A disposable text writer that can split its output into a new file, raising SplitEvent and
 * exposing the current file path.
 */
using System;

namespace CSA {
	public interface IMultiFileWriter : IDisposable {
		event Action SplitEvent;

		string CurrentFilePath { get; }

		void SplitFile();
		void WriteLine(string message);
		void Write(string message);
	}
}
