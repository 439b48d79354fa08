/*
 * Mutable arguments object that JSON deserialization fills; each property binds to the JSON key of
 * the same name, and WidgetExtensionCatalog binds to a nested object.
 */
using ExtensionHosting.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Extension.Core;

namespace ExtensionHosting.Models
{
    public class ExtensionArguments : IExtensionArguments
    {
        public string ExtensionIdentifier { get; set; }
        public string LocalAppDataPath { get; set; }
        public bool IsTopMost { get; set; }
        public bool IsUserLaunched { get; set; }
        public string SkinExtensionSerializedSettings { get; set; }
        public ExtensionCatalog WidgetExtensionCatalog { get; set; }
    }
}
