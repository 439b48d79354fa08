using ExtensionHosting.Models.Extension.Interfaces;
using System.Runtime.Loader;

namespace ExtensionHosting.Models.Extension.Core
{
    // Load is not overridden: all that the extension references, the contract too, comes from the default context.
    public class PluginAssemblyLoadContext : AssemblyLoadContext, IPluginAssemblyLoadContext { }
}
