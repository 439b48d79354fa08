/*
 * Finds the XAML files beside the extension assembly and parses each into a resource dictionary;
 * Initialize must run before GetResourceDictionaries, which reads the paths it fills.
 */
using ExtensionHosting.Models.Extension.Interfaces;
using ExtensionHosting.Models.Themes.Interfaces;
using System.IO;
using System.Windows;
using System.Windows.Markup;

namespace ExtensionHosting.Models.Extension.Core
{
    public class ExtensionResourceDictionaryLoader(IExtensionArguments extensionArguments) : IExtensionResourceDictionaryLoader
    {
        private string[] ResourceDictionaryPaths;

        /// <summary>
        /// Searches only the assembly's own folder, not its subfolders.
        /// </summary>
        public void Initialize() => ResourceDictionaryPaths = Directory.GetFiles(Path.GetDirectoryName(extensionArguments.WidgetExtensionCatalog.AssemblyPath), "*.xaml");

        // Lazy: each file is parsed where it is enumerated, on the Dispatcher.
        public IEnumerable<ResourceDictionary> GetResourceDictionaries() => ResourceDictionaryPaths.Select(path =>
        {
            using FileStream stream = File.OpenRead(path);
            // Every new enumeration reads and parses the files again.
            return (ResourceDictionary)XamlReader.Load(stream);
        });
    }
}
