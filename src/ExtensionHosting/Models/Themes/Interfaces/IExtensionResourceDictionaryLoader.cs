/*
 * Contract to find extension XAML files and then yield their resource dictionaries.
 */
using System.Windows;

namespace ExtensionHosting.Models.Themes.Interfaces
{
    public interface IExtensionResourceDictionaryLoader
    {
        void Initialize();
        IEnumerable<ResourceDictionary> GetResourceDictionaries();
    }
}
