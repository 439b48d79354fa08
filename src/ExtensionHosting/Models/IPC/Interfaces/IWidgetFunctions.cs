/*
 * Operations the host exposes over the named pipe: loading stored widget data and returning the
 * current data.
 */
namespace ExtensionHosting.Models.IPC.Interfaces
{
    public interface IWidgetFunctions
    {
        void LoadAllSaveableData(string extensionIdentifier);
        string GetAllSaveableData();
    }
}
