using MvvmCross.Platforms.Android.Views.Fragments;
using MvvmCross.ViewModels;

namespace Belnenor.Android.Views
{
    /// <summary>
    /// Dialog counterpart of BaseFragment: a typed ViewModel over the untyped base property; the
    /// cast throws if the wrong type is assigned.
    /// </summary>
    public abstract class BaseDialogFragment<TViewModel> : MvxDialogFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;

            set => base.ViewModel = value;
        }
    }
}
