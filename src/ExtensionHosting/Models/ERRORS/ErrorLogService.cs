/*
 * Appends exception reports to a log file in the Logs folder under the local data path, named
 * after the log display name.
 */
using ExtensionHosting.Models.ERRORS.Interfaces;
using ExtensionHosting.Models.Extension.Interfaces;
using System.IO;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace ExtensionHosting.Models.ERRORS
{
    public class ErrorLogService(IExtensionArguments extensionArguments, ICommonConstants commonConstants, IFileService fileService) : IErrorLogService
    {
        /// <summary>
        /// Each entry is a round-trip timestamp, then "title - source", then the exception text;
        /// the file service creates the folder and the file first.
        /// </summary>
        public void LogException(string title, string source, Exception exception, bool isCritical) => File.AppendAllText(
            fileService.CreateFileIfNotExists(Path.Combine(extensionArguments.LocalAppDataPath, "Logs", $"{commonConstants.LogDisplayName}.log")),
            $"{DateTime.Now:O} {title} - {source}{Environment.NewLine}{exception}{Environment.NewLine}");
    }
}
