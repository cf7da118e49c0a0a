/*
 * Gives a member a dialog for signing in and for asking a password reset. The layout is bound and
 * returned in OnCreateView; OnViewCreated then finds the two fields and wires the buttons, so the
 * click handlers only run once the view exists. A login click checks both fields, sets an error on
 * each one that fails, and raises the event only when both pass, with the password already hashed
 * by ToCrypto. The reset click checks only the e-mail and runs the view model's reset as a task on
 * the host activity.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Models;

namespace Belnenor.Android.Views.LoginScreen
{
    /// <summary>
    /// Sign-in dialog for members, the counterpart of SignUpScreenFragment: it checks its fields and
    /// hands e-mail and hashed password to whoever subscribes; the password reset goes through its
    /// view model.
    /// </summary>
    public class SignInScreenFragment : BaseDialogFragment<SignInScreenViewModel>
    {
        private EditText emailEditText;
        private EditText passwordEditText;

        /// <summary>FullName is null: a member only gives e-mail and password.</summary>
        public event EventHandler<SignUpEventArgs> SignInEvent;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The dialog's view is the bound layout, so the layout's bindings reach this
            // fragment's view model; the base result is not used.
            return this.BindingInflate(Resource.Layout.fragment_sign_in_screen, container, false);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            emailEditText = View.FindViewById<ExtendedEditText>(Resource.Id.edit_txt_email);
            passwordEditText = View.FindViewById<ExtendedEditText>(Resource.Id.edit_txt_password);
            View.FindViewById(Resource.Id.btn_login).Click += OnLoginButtonClick;
            View.FindViewById(Resource.Id.tv_forgot_password).Click += OnForgotPasswordClick;
            IoCWrapper.Resolve<IAnalyticsServices>().TrackScreen("Sign In");
        }

        private void OnLoginButtonClick(object sender, EventArgs eventArgs)
        {
            // Both checks run before any error is set, so an empty e-mail and an empty password
            // both show their errors on the same click.
            bool isValidEmail = emailEditText.Text.IsEmail();
            bool hasPassword = !string.IsNullOrEmpty(passwordEditText.Text);
            if (!isValidEmail)
                emailEditText.Error = ViewModel.GetText("enterValidEmailText");
            if (!hasPassword)
                passwordEditText.Error = ViewModel.GetText("passwordEmptyText");
            // With no subscriber, a valid click does nothing.
            if (isValidEmail && hasPassword)
                SignInEvent?.Invoke(this, new SignUpEventArgs(emailEditText.Text, passwordEditText.Text.ToCrypto(), null));
        }

        /// <summary>
        /// The server mails the reset to the typed address; an unknown address shows the e-mail
        /// field's error.
        /// </summary>
        private void OnForgotPasswordClick(object sender, EventArgs eventArgs)
        {
            // Read once, so the reset uses the address that passed the check even if the field
            // changes while the task runs.
            var email = emailEditText.Text;
            if (!email.IsEmail())
            {
                emailEditText.Error = ViewModel.GetText("enterValidEmailText");
                return;
            }
            // The host must be a BaseActivity or this cast throws; any error code other than
            // NoError goes to OnFail and marks the e-mail field.
            TaskBuilder<EResetPasswordError>.From((BaseActivity)Activity, () => ViewModel.ResetPassword(email))
                .SetChecker(error => error == EResetPasswordError.NoError)
                .OnFail(() => emailEditText.Error = ViewModel.GetText("enterValidEmailText"))
                .OnError(null, true)
                .Build()
                .Run();
        }
    }
}
