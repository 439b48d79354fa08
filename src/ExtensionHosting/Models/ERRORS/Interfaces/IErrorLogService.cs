/*
 * Contract for recording an exception with a title and a source label.
 */
namespace ExtensionHosting.Models.ERRORS.Interfaces
{
    public interface IErrorLogService
    {
        void LogException(string title, string source, Exception exception, bool isCritical);
    }
}
