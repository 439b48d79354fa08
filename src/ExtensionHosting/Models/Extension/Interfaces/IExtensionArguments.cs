/*
 * Read-only launch settings for one extension instance: its identifier, local data folder, window
 * flags, serialized theme settings and the catalog locating its assembly.
 */
using WindowsWidgets.Standard.Common.Models.Extension.Core;

namespace ExtensionHosting.Models.Extension.Interfaces
{
    public interface IExtensionArguments
    {
        string ExtensionIdentifier { get; }
        string LocalAppDataPath { get; }
        bool IsTopMost { get; }
        bool IsUserLaunched { get; }
        string SkinExtensionSerializedSettings { get; }
        ExtensionCatalog WidgetExtensionCatalog { get; }
    }
}
