// Stands in for MvvmCross navigation and view presenters (MvvmCross is not served here): written from Belnenor's callers.
using System;
using System.Threading.Tasks;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Navigation
{
    /// <summary>Arguments of a navigation (only passed as null by the callers).</summary>
    public interface IMvxNavigateEventArgs { }

    public interface IMvxNavigationService
    {
        Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel;
        Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>;
        Task<bool> Close(IMvxViewModel viewModel);
    }

    /// <summary>
    /// Builds the view model through IoC, prepares it when a parameter is given, and hands the request
    /// (type and instance) to the IMvxViewPresenter registered in IoC.
    /// </summary>
    public class MvxNavigationService : IMvxNavigationService
    {
        public Task<bool> Navigate<TViewModel>(IMvxBundle presentationBundle = null) where TViewModel : IMvxViewModel
            => Show(typeof(TViewModel), Construct<TViewModel>(), presentationBundle);

        public Task<bool> Navigate<TViewModel, TParameter>(TParameter param) where TViewModel : IMvxViewModel<TParameter>
        {
            var viewModel = Construct<TViewModel>();
            viewModel.Prepare(param);
            return Show(typeof(TViewModel), viewModel, null);
        }

        public Task<bool> Close(IMvxViewModel viewModel) => Presenter.Close(viewModel);

        static TViewModel Construct<TViewModel>() => (TViewModel)Mvx.IoCProvider.IoCConstruct(typeof(TViewModel));

        Task<bool> Show(Type viewModelType, IMvxViewModel viewModel, IMvxBundle presentationBundle)
            => Presenter.Show(new MvxViewModelRequest(viewModelType, null, presentationBundle) { ViewModelInstance = viewModel });

        static IMvxViewPresenter Presenter => Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
    }
}

namespace MvvmCross.Presenters
{
    /// <summary>Shows and closes the view of a view model (the platform part implements it).</summary>
    public interface IMvxViewPresenter
    {
        Task<bool> Show(MvxViewModelRequest request);
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
