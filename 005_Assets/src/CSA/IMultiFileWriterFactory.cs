/*
 * Builds a multi-file writer for a directory, starting from the given current file path.
 */
namespace CSA {
	public interface IMultiFileWriterFactory {
		IMultiFileWriter BuildMultiFileWriter(string directory, string currentFilePath);
	}
}
