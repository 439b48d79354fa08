/*
 * One extension package: its family name and the path of its main assembly.
 */
namespace WindowsWidgets.Standard.Common.Models.Extension.Core
{
    public class ExtensionCatalog
    {
        public string PackageFamilyName { get; set; }
        public string AssemblyPath { get; set; }
    }
}
