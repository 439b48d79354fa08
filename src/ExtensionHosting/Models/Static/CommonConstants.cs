/*
 * Settable constants; only LogDisplayName belongs to ICommonConstants, and the error log uses it
 * to name its file.
 */
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;

namespace ExtensionHosting.Models.Static
{
    public class CommonConstants : ICommonConstants
    {
        public bool IsBetaRelease { get; set; }
        public string LogDisplayName { get; set; }
        public string CommonHostEndpoint { get; set; }
        public string[] TrustedPackageFamilyNames { get; set; }
        public string[] SupportedNetVersions { get; set; }
    }
}
