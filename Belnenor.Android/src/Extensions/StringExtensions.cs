/*
 * String helpers: an MD5 text digest through the Labs cryptography library, and an email check
 * based on whether MailAddress can parse the text.
 */
using System.Net.Mail;
using Xamarin.Forms.Labs.Cryptography;

namespace Belnenor.Android.Extensions
{
    public static class StringExtensions
    {
        public static string ToCrypto(this string text)
        {
            return MD5.GetMd5String(text);
        }

        public static bool IsEmail(this string text)
        {
            // MailAddress throws on null, empty or malformed text, and this catch turns any
            // exception into false.
            try
            {
                new MailAddress(text);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
