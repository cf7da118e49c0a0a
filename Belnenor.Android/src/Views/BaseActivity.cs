/*
 * Hosts MvvmCross view-model pages as fragments inside a screen, keeping a per-activity stack so
 * that showing pushes a page and closing or going back pops it. Subclasses call
 * RegisterFragmentViewModel to create one fragment per view model type and register the activity
 * with the fragment presenter. After that, the IFragmentHost entry points Show and Close drive the
 * stack. Dependencies are resolved in OnCreate and the stack and connectivity subscription are
 * cleared in OnDestroy, so Show, Close and GetText depend on OnCreate having run. Camera
 * permission results become CameraArgs on PermissionEventHandler, and connectivity changes raise
 * at most one localized alert.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Belnenor.Android.General;
using Belnenor.Android.General.CameraApi.EventArgs;
using Belnenor.Android.General.Presenter;
using MvvmCross;
using MvvmCross.Localization;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;
using AndroidX.AppCompat.App;
using Android.Content;
using Belnenor.Android.Extensions.Listeners;
using Belnenor.Common;
using System;
using Xamarin.Essentials;
using Belnenor.Services.General.DeepLinking;
using FFImageLoading;

namespace Belnenor.Android.Views
{
    /// <summary>
    /// Only adds a typed ViewModel; the getter's direct cast throws InvalidCastException if the
    /// base holds a view model of another type.
    /// </summary>
    public abstract class BaseActivity<TViewModel> : BaseActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;

            set => base.ViewModel = value;
        }
    }

    /// <summary>
    /// The base screen hosts sub-pages as fragments in their own stack, requests camera
    /// permissions, and alerts on connectivity changes.
    /// </summary>
    public abstract class BaseActivity : MvxActivity, IFragmentHost
    {
        public bool HasAlert { get; set; }
        /// <summary>
        /// Pairs a fragment with the container view id it is added to; the stack compares entries
        /// by reference.
        /// </summary>
        private class FragmentInfo
        {
            public int ContainerId { get; set; }
            public MvxFragment Fragment { get; set; }
        }

        /// <summary>
        /// One fragment instance per view model type, reused every time that view model is shown.
        /// </summary>
        private Dictionary<Type, FragmentInfo> fragmentInfoDictionary = new Dictionary<Type, FragmentInfo>();
        /// <summary>
        /// The top entry is the fragment currently added to its container; entries below are
        /// detached but kept for back navigation.
        /// </summary>
        private Stack<FragmentInfo> fragmentStack = new Stack<FragmentInfo>();

        /// <summary>
        /// False leaves back presses to the default activity behaviour; true routes them through
        /// the fragment stack.
        /// </summary>
        protected bool HandleBackPress;
        /// <summary>
        /// Applies only when HandleBackPress is true and at most one page is stacked; if false,
        /// such a back press does nothing.
        /// </summary>
        protected bool ExitIfNavigationEmptyStack = false;

        private readonly string[] cameraPermissions =
        {
            Manifest.Permission.Camera, Manifest.Permission.RecordAudio
        };

        /// <summary>
        /// Shared by both camera requests; OnRequestPermissionsResult tells them apart by the
        /// number of results.
        /// </summary>
        private const int CameraPermissionsRequestCode = 0;

        public EventHandler<CameraArgs> PermissionEventHandler;

        private IFragmentPresenter fragmentPresenter;
        private IMvxViewModelLoader viewModelLoader;
        private IMvxLanguageBinder textSource;
        private IUserSettingsProvider userSettingsProvider;
        private IDeepLinkService deepLinkService;

        protected IDeepLinkService DeepLinkService => deepLinkService;
        protected IUserSettingsProvider UserSettingsProvider => userSettingsProvider;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            ResolveDependencies();
            // Unsubscribed in ClearAll on destroy. Without that, the static event would keep the
            // activity alive.
            Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            ClearAll();
        }

        /// <summary>
        /// Runs for every trim level: drops FFImageLoading's in-memory image cache, then asks for a
        /// collection.
        /// </summary>
        public override void OnTrimMemory([GeneratedEnum] TrimMemory level)
        {
            ImageService.Instance.InvalidateMemoryCache();
            System.GC.Collect();
            base.OnTrimMemory(level);
        }

        public override void OnLowMemory()
        {
            ImageService.Instance.InvalidateMemoryCache();
            // Unlike OnTrimMemory, this forces a full collection of every generation.
            System.GC.Collect(System.GC.MaxGeneration, System.GCCollectionMode.Forced);
            base.OnLowMemory();
        }

        public override void OnBackPressed()
        {
            // Example: with HandleBackPress set and three pages stacked, back pops to the second;
            // with one page it either prompts to quit or does nothing.
            if (!HandleBackPress)
            {
                base.OnBackPressed();
                return;
            }
            else if (fragmentStack.Count > 1)
            {
                CloseCurrentAndShowLastFragment();
            }
            else if (ExitIfNavigationEmptyStack)
            {
                ShowCloseApplicationAlert();
            }
        }

        protected void ShowCloseApplicationAlert()
        {
            // The positive button is "no", so the dismissing choice sits in the usual confirm
            // position.
            new AndroidX.AppCompat.App.AlertDialog.Builder(this).SetMessage("Are you sure you want to quit?")
                .SetPositiveButton(GetText("no"), (senderAlert, args) => { })
                .SetNegativeButton(GetText("yes"), (senderAlert, args) => {
                    // Finishes this activity and every activity below it in the same task.
                    FinishAffinity();
                }).Show();
        }

        private void ResolveDependencies()
        {
            fragmentPresenter = IoCWrapper.Resolve<IFragmentPresenter>();
            viewModelLoader = IoCWrapper.Resolve<IMvxViewModelLoader>();
            userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
            deepLinkService = IoCWrapper.Resolve<IDeepLinkService>();
            // Text for GetText comes from the "Shared" text source.
            textSource = new MvxLanguageBinder(string.Empty, "Shared");
        }

        private void ClearAll()
        {
            fragmentInfoDictionary.Clear();
            fragmentStack.Clear();            
            Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            // Loads the view model from the request, then shows the fragment registered for its
            // type; an unregistered type loads the view model but shows nothing, and the result is
            // still true.
            var viewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(request, null, null);
            ShowFragment(request.ViewModelType, viewModel);           
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            // Looks up by the exact runtime type, so the view model must be the type that was
            // registered, not a subclass of it.
            CloseFragment(viewModel.GetType(), viewModel);            
            return Task.FromResult(true);
        }

        /// <summary>
        /// Dictionary.Add throws if the same view model type is registered twice.
        /// </summary>
        protected void RegisterFragmentViewModel(Type viewModelType, Type fragmentType, int containerId, bool closeOld = false)
        {
            // Removes fragments of this type that are already attached before the new instance is
            // created.
            if (closeOld)
                CloseOldFragment(fragmentType);
            var fragmentInfo = new FragmentInfo();
            fragmentInfo.ContainerId = containerId;
            // Activator.CreateInstance needs a public parameterless constructor, and the cast
            // throws if the type is not an MvxFragment.
            fragmentInfo.Fragment = (MvxFragment)Activator.CreateInstance(fragmentType);
            fragmentInfoDictionary.Add(viewModelType, fragmentInfo);
            fragmentPresenter.Register(viewModelType, this);
        }

        private void ShowFragment(Type viewModelType, IMvxViewModel viewModel)
        {
            if (fragmentInfoDictionary.TryGetValue(viewModelType, out FragmentInfo fragmentInfo))
            {
                // The single reused fragment receives the new view model, replacing whatever it
                // showed before.
                fragmentInfo.Fragment.ViewModel = viewModel;
                PushFragmentToStack(fragmentInfo);
            }
        }

        private void CloseFragment(Type viewModelType, IMvxViewModel viewModel)
        {
            if (fragmentInfoDictionary.TryGetValue(viewModelType, out FragmentInfo fragmentInfo))
            {
                // Closes only the top page. A matching page lower in the stack stays there, and
                // Peek throws if the stack is empty.
                if (fragmentStack.Peek() == fragmentInfo)
                {
                    CloseCurrentAndShowLastFragment();
                }
            }
        }

        private void CloseCurrentAndShowLastFragment()
        {
            CloseCurrentFragment();
            // Peeks the new top, which throws InvalidOperationException if the pop left the stack
            // empty.
            ShowCurrentFragment();
        }

        private void PushFragmentToStack(FragmentInfo fragmentInfo)
        {
            if (fragmentStack.Count > 0)
            {
                // The previous page is removed from the container but kept on the stack, so going
                // back re-adds the same fragment instance.
                CloseFragment(fragmentStack.Peek().Fragment);
            }
            fragmentStack.Push(fragmentInfo);
            ShowCurrentFragment();
        }

        private void ShowCurrentFragment()
        {
            var fragmentInfo = fragmentStack.Peek();
            ShowFragment(fragmentInfo.ContainerId, fragmentInfo.Fragment);
        }

        private void CloseCurrentFragment()
        {
            // Pop throws when the stack is empty, so it never returns null.
            var fragmentInfo = fragmentStack.Pop();
            if (fragmentInfo != null)
                CloseFragment(fragmentInfo.Fragment);
        }

        private void ShowFragment(int containerId, MvxFragment fragment)
        {
            // Add rather than Replace, so other fragments in the container stay; Commit schedules
            // the transaction rather than running it at once.
            SupportFragmentManager.BeginTransaction().Add(containerId, fragment).Commit();
        }

        public void CloseOldFragment(Type fragmentType)
        {
            if (this.SupportFragmentManager.Fragments != null)
            {
                // Matches the exact runtime type and removes each match in its own transaction.
                foreach (var fragment in this.SupportFragmentManager.Fragments)
                {
                    if (fragment != null && fragment.GetType() == fragmentType)
                    {
                        this.SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
                    }
                }
            }
        }

        private void CloseFragment(MvxFragment fragment)
        {
            SupportFragmentManager.BeginTransaction().Remove(fragment).Commit();
        }

        protected void SaveSettings()
        {
            // Runs the save off the UI thread without waiting; any exception is lost in the
            // unobserved task.
            Task.Run(() =>
            {
                userSettingsProvider.SaveSettings();
            });
        }

        protected IMvxViewModel GetViewModel(Type viewModelType)
        {
            // Builds a request with no parameters or presentation values and loads through the
            // loader cached in ResolveDependencies.
            return viewModelLoader.LoadViewModel(new MvxViewModelRequest(viewModelType, null, null), null, null);
        }

        public string GetText(string key)
        {
            return textSource.GetText(key);
        }

        public void RequestCameraPermissions()
        {
            // Asks for camera and microphone together, giving two results.
            RequestPermissions(cameraPermissions, CameraPermissionsRequestCode);
        }

        public void RequestCameraImagePermissions()
        {
            // Camera only, giving one result.
            RequestPermissions(new string[] { Manifest.Permission.Camera }, CameraPermissionsRequestCode);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            if (requestCode == CameraPermissionsRequestCode)
            {
                // An empty result, as for an interrupted request, raises no event, so listeners
                // get neither Granted nor Denied.
                if (grantResults == null || grantResults.Length == 0 || permissions == null)
                {
                    return;
                }

                // Two results come from RequestCameraPermissions, and both camera and audio must
                // be granted. Any other count is treated as the camera-only request.
                if (grantResults.Length == 2)
                {
                    PermissionEventHandler?.Invoke(this,
                   grantResults[0] == Permission.Granted && grantResults[1] == Permission.Granted ?
                           new CameraArgs(CameraPermission.Granted) : new CameraArgs(CameraPermission.Denied));
                }
                else
                {
                    // Only the first result is checked, so a single camera permission decides the
                    // outcome.
                    PermissionEventHandler?.Invoke(this,
                       grantResults[0] == Permission.Granted ?
                               new CameraArgs(CameraPermission.Granted) : new CameraArgs(CameraPermission.Denied));
                }

            }
        }
        /// <summary>
        /// Static, so only one offline-mode alert shows at a time across all activities. The
        /// dismiss listener clears it again.
        /// </summary>
        private static bool isVisibleAlertOfflineMode = false;
        private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            // Building a dialog on a finishing activity can fail with a window error.
            if (IsFinishing)
                return;
            var access = e.NetworkAccess;
            var message = "";
            // Internet access selects the "enableOfflineMode" text; any other access level selects
            // "disableOfflineMode".
            if (access == NetworkAccess.Internet)
            {
                message = GetText("enableOfflineMode");
            }
            else
            {
                message = GetText("disableOfflineMode");
            }
            // While an alert is visible, a further change is dropped, not queued, so the alert
            // shown may describe an older state.
            if (!isVisibleAlertOfflineMode)
            {
                isVisibleAlertOfflineMode = true;
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(this);
                // Resets the flag on any dismissal, including the OK button, so the next change
                // can alert again.
                alert.SetOnDismissListener(new OnDismissListener(() => { isVisibleAlertOfflineMode = false; }));
                alert.SetMessage(message);
                alert.SetNeutralButton(GetText("ok"), (s, args) => { });
                alert.Show();
            }
        }
    }
}
