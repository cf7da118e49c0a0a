using System.Threading;
using Android.OS;
using Android.Views;
using Belnenor.Android.Extensions;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Core.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Belnenor.Android.Views.Menu
{
    /// <summary>
    /// The main menu page of the main screen: one row per menu item; a tapped item opens through
    /// MainMenuViewModel.OpenItem, an item not available offline only says so.
    /// </summary>
    public class MainMenuFragment : BaseFragment<MainMenuViewModel>
    {
        private CancellationTokenSource cancellationTokenSource;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_main_menu, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            var listView = view.FindViewById<MvxListView>(Resource.Id.menuList);
            listView.Adapter = new MvxAdapter(Activity, (IMvxAndroidBindingContext)BindingContext) { ItemTemplateId = Resource.Layout.item_main_menu };
            listView.ItemsSource = ViewModel.ItemsViewModel.MenuItems;
            listView.ItemClick = new MvxCommand<MainMenuItemViewModel>(OpenItem);
        }

        private void OpenItem(MainMenuItemViewModel item)
        {
            if (!item.IsAvailable)
            {
                this.ShowErrorAlert(item.NotAvailableOfflineText);
                return;
            }

            // A course or project that fails to load shows the error alert and stays on the menu.
            cancellationTokenSource = TaskBuilder<bool>.From(Activity, () => ViewModel.OpenItem(item))
                .SetChecker(result => result)
                .OnFail(null, true)
                .OnError(null, true)
                .Build().Run();
        }

        public override void OnStop()
        {
            base.OnStop();
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
        }
    }
}
