/*
 * User profile screen. It loads skills on every resume and turns the settings button into a popup
 * menu for language, tutorial, contact, privacy policy, logout and profile deletion. Each menu
 * entry's title, and whether it shows, comes from the view model. Choices either start intents or
 * open the intro lesson, or ask for confirmation in a dialog first. Logout, successful deletion
 * and a confirmed language restart all finish the activity. Click handlers are attached in
 * OnViewCreated and detached in OnDestroy.
 */
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Core.ViewModels;
using Belnenor.Common;
using Belnenor.Services.Managers;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Net;
using System;

namespace Belnenor.Android.Views.Menu.UserProfile
{
    public class UserProfileFragment : BaseFragment<UserProfileViewModel>
    {
        ImageView settingsButton;
        ImageButton feedbackButton;

        IUserSettingsProvider userSettingsProvider;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_user_profile, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            settingsButton = view.FindViewById<ImageView>(Resource.Id.settingsButton);
            feedbackButton = view.FindViewById<ImageButton>(Resource.Id.feedbackButton);
            ResolveDependencies();
            Init();
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            // With no view model attached at restore, one is built through MvvmCross's loader with
            // no parameters.
            if (ViewModel == null)
            {
                var request = new MvvmCross.ViewModels.MvxViewModelRequest(typeof(UserProfileViewModel), null, null);
                ViewModel = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.ViewModels.IMvxViewModelLoader>().LoadViewModel(request,null,null)
                    as UserProfileViewModel;
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            // Reloads skills each time the screen comes back, which needs ViewModel to be set by
            // now.
            ViewModel.LoadSkills();
        }

        private void ResolveDependencies()
        {
            userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Detaches the handlers that Init attached to the buttons found in OnViewCreated.
            settingsButton.Click -= SettingsButtonOnClick;
            feedbackButton.Click -= FeedbackButtonOnClick;
        }

        private void Init()
        {
            feedbackButton.Click += FeedbackButtonOnClick;
            settingsButton.Click += SettingsButtonOnClick;
        }

        #region Events
        /// <summary>
        /// A new themed popup is built on every click. Titles are set by position 0 to 5, while
        /// OnMenuItemClick dispatches by item id, so the two agree only when the menu resource
        /// lists those items in this order.
        /// </summary>
        private void SettingsButtonOnClick(object sender, EventArgs eventArgs)
        {
            var wrapperContext = new ContextThemeWrapper(global::Android.App.Application.Context, Resource.Style.PopupMenuStyle);
            var popup = new PopupMenu(wrapperContext, settingsButton);
            popup.MenuInflater.Inflate(Resource.Menu.userProfilePopupMenu, popup.Menu);

            popup.Menu.GetItem(0).SetTitle(ViewModel.GetText("changeLanguage"));
            popup.Menu.GetItem(1).SetTitle(ViewModel.GetText("showTutorial"));
            popup.Menu.GetItem(2).SetTitle(ViewModel.GetText("contactUs"));
            // Capitalises only the first letter, so "PRIVACY POLICY" becomes "Privacy policy"; an
            // empty text makes the [0] index throw.
            popup.Menu.GetItem(3).SetTitle(ViewModel.GetText("privacyPolicy")[0].ToString().ToUpperInvariant() + ViewModel.GetText("privacyPolicy").Substring(1).ToLowerInvariant());
            popup.Menu.GetItem(4).SetTitle(ViewModel.GetText("logout"));
            popup.Menu.GetItem(5).SetTitle(ViewModel.GetText("deleteProfile"));

            // Each language's display value becomes a submenu entry. With no languages, the
            // language entry is hidden.
            if (ViewModel.Languages != null && ViewModel.Languages.Count > 0)
            {
                foreach (var language in ViewModel.Languages)
                {
                    popup.Menu.GetItem(0).SubMenu.Add(language.Value);
                }
            }
            else
            {
                popup.Menu.GetItem(0).SetVisible(false);
            }

            if (!ViewModel.IsTutorialAvailable)
            {
                popup.Menu.GetItem(1).SetVisible(false);
            }

            if (string.IsNullOrEmpty(ViewModel.ContactUsEmail))
            {
                popup.Menu.GetItem(2).SetVisible(false);
            }

            // The handler belongs to this popup instance, which is dropped after use.
            popup.MenuItemClick += OnMenuItemClick;

            popup.Show();
        }

        /// <summary>
        /// Language submenu items have no matching id, so they fall to the default branch and are
        /// matched by their title text.
        /// </summary>
        public void OnMenuItemClick(object sender, PopupMenu.MenuItemClickEventArgs e)
        {
            switch (e.Item.ItemId)
            {
                case Resource.Id.menu_intro:
                    if (Activity is MainViewActivity activity)
                    {
                        activity.OpenIntroLesson();
                    }

                    break;
                case Resource.Id.menu_contact_us:
                    var intent = new Intent(Intent.ActionView);
                    var data = global::Android.Net.Uri.Parse("mailto:" + ViewModel.ContactUsEmail);
                    intent.SetData(data);
                    this.StartActivity(intent);
                    break;
                case Resource.Id.menu_privacypolicy:
                    var url = global::Android.Net.Uri.Parse(ViewModel.PrivacyPolicyUrl);
                    var intentUrl = new Intent(Intent.ActionView, url);
                    this.StartActivity(intentUrl);
                    break;
                case Resource.Id.menu_logout:
                    AskToLogout();
                    break;
                case Resource.Id.menu_deleteprofile:
                    AskToDeleteProfile();
                    break;
                default:
                    if (ViewModel.Languages != null)
                    {
                        // With Languages {"en": "English", "de": "Deutsch"}, tapping "Deutsch"
                        // yields key "de". If no value matches, the result equals the default pair
                        // and nothing happens.
                        var selectedLanguage = ViewModel.Languages.FirstOrDefault(p => p.Value == e.Item.ToString());
                        if (!selectedLanguage.Equals(default(KeyValuePair<string, string>)))
                        {
                            // Data is cleared before the new language is saved.
                            ViewModel.ClearData();
                            ChangeLanguage(selectedLanguage.Key);
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// The language is saved before the dialog, so it stays saved even if the user declines the
        /// restart. The "no" label sits on the positive button and does nothing, while "yes" is on
        /// the negative button and calls RestartApp.
        /// </summary>
        private void ChangeLanguage(string languageKey)
        {
            userSettingsProvider.SaveGlobalSetting(EGlobalSetting.Language, languageKey);

            new AlertDialog.Builder(this.Context)
                .SetMessage(ViewModel.GetText("languageChangeRestartRequiredText"))
                .SetPositiveButton(ViewModel.GetText("no"), (sender, e) =>
                {
                })
                .SetNegativeButton(ViewModel.GetText("yes"), (sender, e) =>
                {
                    RestartApp(languageKey);
                })
                .Show();
        }

        private void RestartApp(string languageKey)
        {
            // Applies the language through ILanguageManager and then finishes the hosting
            // activity.
            IoCWrapper.Resolve<ILanguageManager>().ChangeLanguage(languageKey);
            this.Activity.Finish();
        }

        private void AskToLogout()
        {
            // As in ChangeLanguage, "yes" is the negative button and runs Logout.
            new AlertDialog.Builder(this.Context)
                .SetMessage(ViewModel.GetText("wantToLogout"))
                .SetPositiveButton(ViewModel.GetText("no"), (sender, e) =>
                {
                })
                .SetNegativeButton(ViewModel.GetText("yes"), Logout)
                .Show();
        }

        private void AskToDeleteProfile()
        {
            new AlertDialog.Builder(this.Context)
                .SetMessage(ViewModel.GetText("wantToDeleteProfile"))
                .SetPositiveButton(ViewModel.GetText("no"), (sender, e) =>
                {
                })
                .SetNegativeButton(ViewModel.GetText("yes"), DeleteUserProfile)
                .Show();
        }

        /// <summary>
        /// Clears the stored credentials, blanks the user id and email settings, records the event,
        /// lets the view model log out, and finishes the activity.
        /// </summary>
        private void Logout(object sender, EventArgs eventArgs)
        {
            userSettingsProvider.ClearCredentials();
            userSettingsProvider.SaveGlobalSetting(EGlobalSetting.EUserId, string.Empty);
            userSettingsProvider.SaveGlobalSetting(EGlobalSetting.UserEmail, string.Empty);
            IoCWrapper.Resolve<IAnalyticsServices>().TrackEvent("Logout");
            ViewModel.LogoutAndClose();
            Activity.Finish();
        }

        /// <summary>
        /// On success it does the same cleanup as Logout, with its own analytics event. On failure
        /// it shows the unexpectedError dialog and leaves the credentials and settings untouched.
        /// </summary>
        private async void DeleteUserProfile(object sender, EventArgs eventArgs)
        {
            // Waits for the deletion result without blocking the main thread, which the
            // deletion's continuation needs. Local credentials are cleared only when it reports
            // success.
            var success = await ViewModel.DeleteUserProfile();
            if (success)
            {
                userSettingsProvider.ClearCredentials();
                userSettingsProvider.SaveGlobalSetting(EGlobalSetting.EUserId, string.Empty);
                userSettingsProvider.SaveGlobalSetting(EGlobalSetting.UserEmail, string.Empty);
                IoCWrapper.Resolve<IAnalyticsServices>().TrackEvent("Delete Profile");
                ViewModel.LogoutAndClose();
                Activity.Finish();
            }
            else
            {
                new AlertDialog.Builder(this.Context)
                    .SetMessage(ViewModel.GetText("unexpectedError"))
                    .SetPositiveButton(ViewModel.GetText("ok"), (b, e) =>
                    {
                    })
                    .Show();
            }
        }

        /// <summary>
        /// Attached in Init but empty, so tapping the feedback button does nothing.
        /// </summary>
        private void FeedbackButtonOnClick(object sender, EventArgs eventArgs)
        {
        }
        #endregion
    }
}
