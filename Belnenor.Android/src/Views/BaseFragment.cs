/*
 * MvvmCross fragment base that resolves the deep-link service when the fragment is created and
 * exposes the host activity as BaseActivity; the generic subclass adds a typed view of the same
 * ViewModel.
 */
using Belnenor.Android.General;
using Belnenor.Services.General.DeepLinking;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Belnenor.Android.Views
{
    public abstract class BaseFragment<TViewModel> : BaseFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            // A direct cast, so a ViewModel of any other type throws here instead of returning
            // null.
            get => (TViewModel)base.ViewModel;

            set => base.ViewModel = value;
        }
    }

    public abstract class BaseFragment : MvxFragment
    {
        protected IDeepLinkService deepLinkService;

        public override void OnCreate(global::Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Resolved only here, so deepLinkService and DeepLinkService are null until OnCreate
            // has run.
            deepLinkService = IoCWrapper.Resolve<IDeepLinkService>();
        }

        public new BaseActivity Activity
        {
            get => base.Activity as BaseActivity;
        }

        protected IDeepLinkService DeepLinkService => deepLinkService;
    }
}
