/*
 * Finds the first free path by probing names made of a prefix, a space and a counter, starting
 * from 0.
 */
using System.IO;

namespace CSA
{
    public static class FileUtils
    {
        public static string GetUnoccupiedFilePath(string directory, string filePrefix)
        {
            string path = null;
            int index = 0;
            // Tries "prefix 0", then "prefix 1" and so on, returning the first path with no
            // existing file. The directory variant also requires that no directory exists at the
            // path.
            do
            {
                path = Path.Combine(directory, filePrefix + " " + index);
                index++;
            } while (File.Exists(path));
            return path;
        }

        public static string GetUnoccupiedDirectoryPath(string directory, string subDirectoryPrefix)
        {
            string path;
            int index = 0;
            do
            {
                path = Path.Combine(directory, subDirectoryPrefix + " " + index);
                index++;
            } while (File.Exists(path) || Directory.Exists(path));
            return path;
        }
    }
}
