/*
 * Landscape screen where the user types a group code to join. On click, JoinGroup runs through the
 * TaskBuilder with a loading dialog shown. The checker stores the group id and name in global
 * settings when the result has an id. After that, success moves on to login, failure shows a
 * "group not found" alert, and error only closes the dialog. OnDestroy cancels any join still
 * running and unwires the button.
 */
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Core.ViewModels;
using Belnenor.Common;
using Belnenor.Models;

namespace Belnenor.Android.Views.LoginScreen
{ 
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class UserGroupScreenActivity : BaseActivity<UserGroupScreenViewModel>
    {
        private EditText groupCodeEditText;
        private Button groupEnterButton;
        private CancellationTokenSource cancellationTokenSource;
        private IUserSettingsProvider userSettingsProvider;
        private LoadingDialog loadingDialog;
        
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_user_group_login);
            HandleBackPress = true;
            ExitIfNavigationEmptyStack = true;
            userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
            groupCodeEditText = FindViewById<EditText>(Resource.Id.edit_txt_usergroup);
            groupEnterButton = FindViewById<Button>(Resource.Id.btn_usergroup_enter);
            groupEnterButton.Click += GroupEnterButtonOnClick;
            loadingDialog = new LoadingDialog(this);
        }

        private void GroupEnterButtonOnClick(object sender, System.EventArgs eventArgs)
        {
            // The code is read on the UI thread before the task starts and captured by the lambda.
            var code = groupCodeEditText.Text;
            loadingDialog.Start();
            // The returned token source is kept so OnDestroy can cancel the request. Each click
            // replaces the one from the previous click.
            cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<UserGroupData>.From(this, () => ViewModel.JoinGroup(code))
                .SetChecker(groupData =>
                {
                    // A null result or an empty group id makes the checker return false without
                    // saving anything. Id and name are saved only for a result with an id.
                    if (groupData == null
                        || string.IsNullOrEmpty(groupData.UserGroupId))
                    {
                        return false;
                    }
                    userSettingsProvider.SaveGlobalSetting(EGlobalSetting.UserGroupId, groupData.UserGroupId);
                    userSettingsProvider.SaveGlobalSetting(EGlobalSetting.UserGroupName,groupData.UserGroupName);
                    return true;
                })
                .OnSuccess(OnSuccessJoin)
                .OnError(OnError, true)
                .OnFail(OnErrorJoin, false)
                .Build()
                .Run();
        }

        /// <summary>
        /// Every callback stops the loading dialog first, so it is closed on success, fail and
        /// error alike.
        /// </summary>
        private void OnSuccessJoin()
        {
            loadingDialog.Stop();
            ViewModel.ShowLogin();
        }

        private void OnErrorJoin()
        {
            loadingDialog.Stop();
            this.ShowErrorAlert(ViewModel.GetText("groupNotFound"));
        }
        private void OnError()
        {
            loadingDialog.Stop();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Cancels a join still in progress, then clears the source so it is not cancelled
            // twice.
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
            groupEnterButton.Click -= GroupEnterButtonOnClick;
            groupCodeEditText = null;
            groupEnterButton = null;
        }
    }
}
