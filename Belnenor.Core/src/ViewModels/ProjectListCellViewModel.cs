using System.Windows.Input;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmCross.Commands;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Cell view model for a project in a list. navigationService must be set before
    /// UserProjectClick runs.
    /// </summary>
    public class ProjectListCellViewModel: MvxViewModel
    {
        public IMvxNavigationService navigationService;

        public string Id { get; set; }
        public string UserName { get; set; }
        public string UserImgUrl { get; set; }
        public string ProjectImgUrl { get; set; }

        /// <summary>
        /// The command is created on each read and navigates with this cell's Id.
        /// </summary>
        public ICommand UserProjectClick => 
            new MvxCommand(() => navigationService.Navigate<UserProjectViewModel, UserProjectViewModelParams>(new UserProjectViewModelParams
            {
                UserProjectId = Id
            }));
    }
}
