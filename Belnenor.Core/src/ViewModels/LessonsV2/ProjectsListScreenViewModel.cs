/*
 * Full-screen form of the projects list view model. It starts loading the user's projects as soon
 * as it is built and adds a close command that goes to the main screen.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class ProjectsListScreenViewModel : ProjectsListViewModel
    {
        private readonly IMvxNavigationService navigationService;

        public ProjectsListScreenViewModel(IMvxNavigationService navigationService,
                                           ILogger logger,
                                           IUserProjectsService userProjectService, 
                                           IUserState userState) : base(navigationService, logger, userProjectService, userState)
        {
            this.navigationService = navigationService;
            // The task is neither awaited nor kept, so the constructor returns before projects
            // load, and the task's result and any exception are not seen here.
            Task.Run(async () =>
            {
                return await LoadUserProjects();
            });
        }
        
        public ICommand CloseProjectsList
        {
            get
            {
                // Each read of the property returns a new command. It navigates to the main screen
                // and does not close this view model.
                return new MvxCommand(() =>
                {
                    navigationService.Navigate<MainScreenViewModel>();
                });
            }
        }
    }
}
