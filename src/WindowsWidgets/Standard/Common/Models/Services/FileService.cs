/*
 * Creates a file's folder and an empty file when they are missing, then returns the same path for
 * chaining.
 */
using System.IO;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace WindowsWidgets.Standard.Common.Models.Services
{
    public class FileService : IFileService
    {
        public string CreateFileIfNotExists(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (!File.Exists(path))
            {
                // Disposing the handle at once frees the file for later writers.
                File.Create(path).Dispose();
            }
            return path;
        }
    }
}
