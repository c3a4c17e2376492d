/*
 * File-system abstraction: create, delete and existence checks for directories, a file existence
 * check, and whole-file byte reads and writes.
 */
namespace Assets.SyleLin.Interfaces
{
    public interface IUMDClientIO
    {
        void CreateDirectory(string filePath);
        void DeleteDirectory(string filePath);
        bool DirectoryExists(string dirPath);
        bool FileExists(string filePath);
        void WriteAllBytes(string newFilePath, byte[] contents);
        byte[] ReadAllBytes( string filePath );
    }
}
