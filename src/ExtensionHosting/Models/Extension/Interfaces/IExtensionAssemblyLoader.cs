/*
 * Contract for loading the widget extension and exposing the created instance.
 */
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace ExtensionHosting.Models.Extension.Interfaces
{
    public interface IExtensionAssemblyLoader
    {
        IWidgetExtension WidgetExtension { get; }
        void Initialize();
    }
}
