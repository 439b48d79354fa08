/*
 * Loads the catalog's assembly into the plugin load context and creates its widget extension;
 * WidgetExtension stays null until Initialize runs.
 */
using ExtensionHosting.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace ExtensionHosting.Models.Extension.Core
{
    public class ExtensionAssemblyLoader(IExtensionArguments extensionArguments, IPluginAssemblyLoadContext pluginAssemblyLoadContext) : IExtensionAssemblyLoader
    {
        public IWidgetExtension WidgetExtension { get; private set; }

        /// <summary>
        /// Picks the first exported type assignable to IWidgetExtension; a missing assembly file
        /// throws FileNotFoundException, and no matching type makes First throw.
        /// </summary>
        public void Initialize() => WidgetExtension = (IWidgetExtension)Activator.CreateInstance(pluginAssemblyLoadContext
            .LoadFromAssemblyPath(extensionArguments.WidgetExtensionCatalog.AssemblyPath).GetExportedTypes().First(typeof(IWidgetExtension).IsAssignableFrom));
    }
}
