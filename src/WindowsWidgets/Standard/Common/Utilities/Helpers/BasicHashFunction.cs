/*
 * Decrypt only Base64-decodes the value and reads the bytes as UTF-8 text.
 */
using System.Text;

namespace WindowsWidgets.Standard.Common.Utilities.Helpers
{
    public static class BasicHashFunction
    {
        public static string Decrypt(string value) => Encoding.UTF8.GetString(Convert.FromBase64String(value));
    }
}
