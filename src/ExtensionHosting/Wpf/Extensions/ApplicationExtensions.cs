/*
 * Merges extension resource dictionaries into the application, then overrides single keys from a
 * JSON settings object.
 */
using Newtonsoft.Json;
using System.Windows;

namespace ExtensionHosting.Wpf.Extensions
{
    public static class ApplicationExtensions
    {
        public static void ChangeAppResource(this Application application, IEnumerable<ResourceDictionary> resourceDictionaries, string serializedSettings)
        {
            // Runs synchronously on the UI thread, so the lazy dictionaries are parsed and added
            // there.
            application.Dispatcher.Invoke(() =>
            {
                foreach (ResourceDictionary resourceDictionary in resourceDictionaries)
                {
                    application.Resources.MergedDictionaries.Add(resourceDictionary);
                }
                if (!string.IsNullOrEmpty(serializedSettings))
                {
                    foreach (KeyValuePair<string, object> setting in JsonConvert.DeserializeObject<Dictionary<string, object>>(serializedSettings))
                    {
                        // Own keys outrank merged dictionaries; {"Accent":"Red"} sets Accent to
                        // the string Red.
                        application.Resources[setting.Key] = setting.Value;
                    }
                }
            });
        }
    }
}
