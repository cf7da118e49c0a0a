// Stands in for Xamarin.Forms.Labs' Cryptography.MD5 (the package is not served): hands on to
// System.Security.Cryptography. GetMd5String gives the lower-case hex MD5 of the UTF-8 text.
using System;
using System.Text;

namespace Xamarin.Forms.Labs.Cryptography
{
    public static class MD5
    {
        public static string GetMd5String(string source)
        {
            var hash = System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(source ?? string.Empty));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }
    }
}
