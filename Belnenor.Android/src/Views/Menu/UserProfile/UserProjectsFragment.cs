/*
 * Shows the user's own projects in a bound gallery list and reloads them through LoadUserProjects
 * on every resume. The CancellationTokenSource returned by each load is kept so that OnStop can
 * cancel it. A restore that finds no view model builds one through MvvmCross's view model loader.
 * Its adapter resets thumbnails on recycled rows and always binds with item_project_humix.
 * Selecting its pager tab records an analytics event.
 */
using System.Threading;
using Android.OS;
using Android.Views;
using AndroidX.SwipeRefreshLayout.Widget;
using Belnenor.Android.General;
using Belnenor.Core.ViewModels;
using Belnenor.Common;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using Belnenor.Android.Widgets.ViewPagerActiveFragment;

namespace Belnenor.Android.Views.Menu.UserProfile
{
    public class UserProjectsFragment : BaseFragment<UserProjectsViewModel>, IViewPagerSelectedFragment
    {
        /// <summary>
        /// Set by each resume's load; OnStop cancels it and drops the reference.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        IAnalyticsServices analyticsServices;
        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
            return this.BindingInflate(Resource.Layout.fragment_user_gallery, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var mvxListView = view.FindViewById<MvxListView>(Resource.Id.galleryList);
            // The custom adapter is set only when galleryList exists in the inflated layout.
            if(mvxListView != null)           
                mvxListView.Adapter = new CustomUserProjectsAdapter(this.Activity.BaseContext, (IMvxAndroidBindingContext)this.BindingContext);
        }

        public override void OnStop()
        {
            base.OnStop();
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            // A missing view model at restore is rebuilt from a UserProjectsViewModel request
            // without parameters or saved state.
            if (ViewModel == null)
            {
                var request = new MvvmCross.ViewModels.MvxViewModelRequest(typeof(UserProjectsViewModel), null, null);
                ViewModel = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.ViewModels.IMvxViewModelLoader>().LoadViewModel(request,null,null)
                    as UserProjectsViewModel;
            }
        }

        public override void OnResume()
        {
            base.OnResume();
            LoadProjects();
        }

        public void OnSelected()
        {
            // Relies on analyticsServices, which is resolved in OnCreateView.
            analyticsServices.TrackEvent("Open User Projects Tab");
        }

        void LoadProjects()
        {
             // Runs LoadUserProjects against the activity through TaskBuilder, replacing the
             // source that OnStop cancels.
             cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>
                .From(Activity, () => ViewModel.LoadUserProjects())
                .OnFail(null,true)
                .OnError(null, true)
                .Build()
                .Run();     
        }
    }

    public class CustomUserProjectsAdapter : MvxAdapter
    {
        public CustomUserProjectsAdapter(global::Android.Content.Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// If a recycled row shows a different URL than the cell's MainThumbImage, the old bitmap
        /// and drawable are cleared before the new URL is assigned. Fresh rows and other data types
        /// go straight to the base binding.
        /// </summary>
        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            if (dataContext is UserProjectCellViewModel && convertView != null)
            {
                var userProjectCell = dataContext as UserProjectCellViewModel;

                if (userProjectCell != null)
                {
                    var currentImageView = convertView.FindViewById<AppImageView>(Resource.Id.mainImageView);

                    if (currentImageView != null && currentImageView.ImageUrl != userProjectCell.MainThumbImage)
                    {
                        currentImageView.SetImageBitmap(null);
                        currentImageView.SetImageDrawable(null);

                        currentImageView.ImageUrl = userProjectCell.MainThumbImage;
                    }
                }
            }

            // The given templateId is replaced, so every row uses item_project_humix.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.item_project_humix);
        }
    }
}
