/*
 * Constants contract for common services; it exposes the log display name.
 */
namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    public interface ICommonConstants
    {
        string LogDisplayName { get; }
    }
}
