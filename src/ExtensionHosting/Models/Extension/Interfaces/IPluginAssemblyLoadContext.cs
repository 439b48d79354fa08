/*
 * Loads an assembly from a file path; the plugin load context implements it.
 */
using System.Reflection;

namespace ExtensionHosting.Models.Extension.Interfaces
{
    public interface IPluginAssemblyLoadContext
    {
        Assembly LoadFromAssemblyPath(string assemblyPath);
    }
}
