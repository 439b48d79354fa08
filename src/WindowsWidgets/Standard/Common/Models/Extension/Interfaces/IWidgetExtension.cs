/*
 * Contract every widget extension implements: a view, saving and restoring data, and disposal.
 */
namespace WindowsWidgets.Standard.Common.Models.Extension.Interfaces
{
    public interface IWidgetExtension : IDisposable
    {
        object View { get; }
        string GetSaveableData();
        void LoadSaveableData(string saveableData);
    }
}
