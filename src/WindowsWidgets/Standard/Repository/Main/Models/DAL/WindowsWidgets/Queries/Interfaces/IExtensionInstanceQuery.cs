/*
 * Contract to read and write one widget instance's saved data by Guid.
 */
namespace WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces
{
    public interface IExtensionInstanceQuery
    {
        string GetWidgetData(Guid id);
        void UpdateWidgetData(Guid id, string widgetData);
    }
}
