/*
 * Connects the pipe functions to the loaded extension. LoadAllSaveableData parses the identifier
 * as a Guid, reads that row and hands the data to the extension, passing null when no row exists.
 * GetAllSaveableData returns the extension's current data. The assembly loader must be initialized
 * first.
 */
using ExtensionHosting.Models.Extension.Interfaces;
using ExtensionHosting.Models.IPC.Interfaces;
using WindowsWidgets.Standard.Repository;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace ExtensionHosting.Models.Services
{
    public class WidgetFunctions(IWidgetRepository widgetRepository, IExtensionAssemblyLoader extensionAssemblyLoader) : IWidgetFunctions
    {
        public void LoadAllSaveableData(string extensionIdentifier) => extensionAssemblyLoader.WidgetExtension
            .LoadSaveableData(widgetRepository.GetQuery<IExtensionInstanceQuery>().GetWidgetData(Guid.Parse(extensionIdentifier)));

        public string GetAllSaveableData() => extensionAssemblyLoader.WidgetExtension.GetSaveableData();
    }
}
