/*
 * Contract that makes sure a file and its folder exist and returns the path.
 */
namespace WindowsWidgets.Standard.Common.Models.Services.Interfaces
{
    public interface IFileService
    {
        string CreateFileIfNotExists(string path);
    }
}
