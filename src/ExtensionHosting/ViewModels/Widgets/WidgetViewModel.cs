/*
 * Exposes the loaded extension's view and disposes the extension together with the view model;
 * both need the assembly loader initialized first.
 */
using ExtensionHosting.Models.Extension.Interfaces;

namespace ExtensionHosting.ViewModels.Widgets
{
    public class WidgetViewModel(IExtensionAssemblyLoader extensionAssemblyLoader) : IDisposable
    {
        public object View => extensionAssemblyLoader.WidgetExtension.View;

        public void Dispose() => extensionAssemblyLoader.WidgetExtension.Dispose();
    }
}
