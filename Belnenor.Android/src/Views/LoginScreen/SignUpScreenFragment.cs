/*
 * Sign-up dialog fragment that checks the form and raises events instead of navigating itself, so
 * whoever subscribes decides what happens next. The view is inflated with MvvmCross bindings. Once
 * it exists, ChildSettings shows either the under-13 option or the Facebook button, and InitViews
 * finds the fields and wires the buttons. Sign-up is raised only when name, email and password all
 * pass their checks; failing fields get error text from the view model.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core.ViewModels;

namespace Belnenor.Android.Views.LoginScreen
{
    public class SignUpScreenFragment : BaseDialogFragment<SignUpScreenViewModel>
    {
       private EditText fullNameEditText;
        private EditText emailEditText;
        private EditText passwordEditText;

        /// <summary>
        /// SignUpEvent is raised with this fragment as sender. The other three are raised with null
        /// sender and null args, so handlers must not rely on either.
        /// </summary>
        public event EventHandler<SignUpEventArgs> SignUpEvent;
        public event EventHandler Under13Event;
        public event EventHandler FacebookLoginEvent;
        public event EventHandler AlreadyMemberEvent;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // BindingInflate attaches the layout's MvvmCross bindings to this fragment's view
            // model.
            return this.BindingInflate(Resource.Layout.fragment_sign_up_screen, container, false);
        }


        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            // Both helpers use View.FindViewById, which needs the view returned from OnCreateView,
            // so they run here rather than earlier.
            ChildSettings();
            InitViews();
            IoCWrapper.Resolve<IAnalyticsServices>().TrackScreen("Sign Up");
        }


        private void ChildSettings()
        {
            // With under-13 login disabled, the "or via" text and divider are hidden and the
            // Facebook button is kept and wired. With it enabled, the Facebook button is hidden
            // and never gets a click handler.
            if (!ViewModel.IsUnder13LoginEnabled)
            {
                View.FindViewById(Resource.Id.tv_or_via).Visibility = ViewStates.Gone;
                View.FindViewById(Resource.Id.v_under_13_divider).Visibility = ViewStates.Gone;
                View.FindViewById(Resource.Id.facebook_login).Click += OnFacebookButtonClick;
                return;
            }
            View.FindViewById(Resource.Id.facebook_login).Visibility = ViewStates.Gone;
        }

        private void OnFacebookButtonClick(object sender, EventArgs eventArgs)
        {
            FacebookLoginEvent?.Invoke(null, null);
        }

        private void InitViews()
        {
            fullNameEditText = View.FindViewById<ExtendedEditText>(Resource.Id.edit_txt_fullname);
            emailEditText = View.FindViewById<ExtendedEditText>(Resource.Id.edit_txt_email);
            passwordEditText = View.FindViewById<ExtendedEditText>(Resource.Id.edit_txt_password);
            View.FindViewById(Resource.Id.btn_signup).Click += OnSignUpButtonClick;
            View.FindViewById(Resource.Id.tv_under_13).Click += OnChildButtonClick;
            View.FindViewById(Resource.Id.btn_member_login).Click += OnAlreadyMemberButtonClick;
        }

        private void OnAlreadyMemberButtonClick(object sender, EventArgs eventArgs)
        {
            AlreadyMemberEvent?.Invoke(null, null);
        }

        private void OnChildButtonClick(object sender, EventArgs e)
        {
            Under13Event?.Invoke(null, null);
        }

        private void OnSignUpButtonClick(object sender, EventArgs eventArgs)
        {
            // All three checks run before any error is shown, so every failing field is flagged at
            // once; an empty email and an empty name both get errors.
            bool isValidEmail = emailEditText.Text.IsEmail();
            bool hasPassword = !string.IsNullOrEmpty(passwordEditText.Text);
            bool hasName = !string.IsNullOrEmpty(fullNameEditText.Text);
            if (!isValidEmail)
                this.emailEditText.Error = ViewModel.GetText("enterValidEmailText");
            if (!hasPassword)
                this.passwordEditText.Error = ViewModel.GetText("passwordEmptyText");
            if (!hasName)
                this.fullNameEditText.Error = ViewModel.GetText("nameEmptyText");

            // Raised only when every check passes. The password is passed through ToCrypto, not as
            // the typed text.
            if (hasName && isValidEmail && hasPassword)
                SignUpEvent?.Invoke(this, new SignUpEventArgs(this.emailEditText.Text, this.passwordEditText.Text.ToCrypto(), this.fullNameEditText.Text));

        }
    }
}
