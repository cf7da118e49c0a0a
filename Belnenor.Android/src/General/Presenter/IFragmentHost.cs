using MvvmCross.ViewModels;
using System.Threading.Tasks;

namespace Belnenor.Android.General.Presenter
{
    /// <summary>
    /// Implemented by a view that hosts fragments for view models registered with the presenter.
    /// </summary>
    public interface IFragmentHost
    {
        /// <summary>
        /// Shows a fragment in the hosting view controller.
        /// Called by the presenter.
        /// </summary>
        Task<bool> Show(MvxViewModelRequest request);
        /// <summary>
        /// Closes a fragment in the hosting view controller.
        /// Called by the presenter.
        /// </summary>
        /// <param name="viewModel">The fragment's view model.</param>
        Task<bool> Close(IMvxViewModel viewModel);
    }
}
