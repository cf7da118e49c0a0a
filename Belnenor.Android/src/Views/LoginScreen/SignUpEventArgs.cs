using System;

namespace Belnenor.Android.Views.LoginScreen
{
    /// <summary>
    /// The validated sign-up fields; Password already holds the hash, never the typed text.
    /// </summary>
    public class SignUpEventArgs : EventArgs
    {
        public string Email { get; }
        public string Password { get; }
        public string FullName { get; }

        public SignUpEventArgs(string email, string password, string fullName)
        {
            Email = email;
            Password = password;
            FullName = fullName;
        }
    }
}
