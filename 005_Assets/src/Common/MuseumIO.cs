/*
 * Client file access backed directly by System.IO. DeleteDirectory removes contents recursively.
 * CreateDirectory also creates missing parent directories and does nothing if the directory
 * already exists.
 */
using System.IO;
using Assets.SyleLin.Interfaces;

namespace Common
{
	public class MuseumIO : IUMDClientIO
	{
		public MuseumIO()
		{
		}

		public void WriteAllBytes(string newFilePath, byte[] contents)
		{
			File.WriteAllBytes(newFilePath, contents);
		}

		public byte[] ReadAllBytes(string filePath)
		{
			return File.ReadAllBytes(filePath);
		}

		public bool DirectoryExists(string dirPath)
		{
			return Directory.Exists(dirPath);
		}

		public bool FileExists(string filePath)
		{
			return File.Exists(filePath);
		}

		public void CreateDirectory(string filePath)
		{
			Directory.CreateDirectory(filePath);
		}

		public void DeleteDirectory(string filePath)
		{
			Directory.Delete(filePath, true);
		}
	}
}
