/*
 * Defines the WPF application object, which carries a settable Unity container for resolving
 * services.
 */
using System.Windows;
using Unity;

namespace ExtensionHosting
{
    public class App : Application
    {
        public IUnityContainer UnityContainer { get; set; }
    }
}
