/*
 * Shows a peer projects gallery in a bound list, and reloads it through the view model every time
 * the fragment resumes. The CancellationTokenSource returned by each load is kept so that OnStop
 * can cancel it. When state is restored without a view model, one is built through MvvmCross's
 * loader. A custom adapter clears old thumbnails on recycled rows and always binds them with the
 * peer project item layout. OnSelected reports a tab-open analytics event.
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
    public class PeerProjectsFragment : BaseFragment<PeerProjectsViewModel>, IViewPagerSelectedFragment
    {
        /// <summary>
        /// Source for the latest load: each resume replaces it, and OnStop cancels and clears it.
        /// </summary>
        CancellationTokenSource cancellationTokenSource;
        IAnalyticsServices analyticsServices;
        

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
            return this.BindingInflate(Resource.Layout.fragment_peer_project, null);
        }

        
        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var mvxListView = view.FindViewById<MvxListView>(Resource.Id.galleryList);
            // The adapter is replaced only when the layout has a galleryList.
            if(mvxListView != null)
                mvxListView.Adapter = new CustomGalleryProjectsAdapter(this.Activity.BaseContext, (IMvxAndroidBindingContext)this.BindingContext);
        }

        public override void OnStop()
        {
            base.OnStop();
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
        }

        public override void OnResume()
        {
            base.OnResume();
            LoadProjects();
        }

        public override void OnViewStateRestored(Bundle savedInstanceState)
        {
            base.OnViewStateRestored(savedInstanceState);
            // With no view model attached at restore, it builds a PeerProjectsViewModel request
            // with no parameters and no saved state.
            if (ViewModel == null)
            {
                var request = new MvvmCross.ViewModels.MvxViewModelRequest(typeof(PeerProjectsViewModel), null, null);
                ViewModel = MvvmCross.Mvx.IoCProvider.Resolve<MvvmCross.ViewModels.IMvxViewModelLoader>().LoadViewModel(request,null,null)
                    as PeerProjectsViewModel;
            }
        }

        public void OnSelected()
        {
            // Called through IViewPagerSelectedFragment when the tab is chosen, and uses the
            // service resolved in OnCreateView.
            analyticsServices.TrackEvent("Open Peers Projects Tab");
        }

        void LoadProjects()
        {
             // Runs LoadPeersProjects through TaskBuilder against the activity and keeps the
             // returned source for OnStop.
             cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>
                .From(Activity, () => ViewModel.LoadPeersProjects())
                .OnFail(null,true)
                .OnError(null, true)
                .Build()
                .Run();     
        }
    }

    public class CustomGalleryProjectsAdapter : MvxAdapter
    {
        public CustomGalleryProjectsAdapter(global::Android.Content.Context context, MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// A recycled row whose image URL differs from the cell's MainThumbImage has its bitmap and
        /// drawable cleared before the new URL is set, so the previous item's picture is dropped. A
        /// fresh row (convertView null) has nothing to clear.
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

            // The passed templateId is ignored, and every row uses item_peer_project.
            return base.GetBindableView(convertView, dataContext, parent, Resource.Layout.item_peer_project);
        }
    }
}
