using System.Text;

namespace WindowsWidgets.Standard.Common.Utilities.Helpers
{
    public static class BasicHashFunction
    {
        // The launcher writes its argument as Base64 of UTF-8 JSON.
        public static string Decrypt(string value) => Encoding.UTF8.GetString(Convert.FromBase64String(value));
    }
}
