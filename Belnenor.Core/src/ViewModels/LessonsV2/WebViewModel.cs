/*
 * Holds the URL for a web page screen. Init sets it, and CloseActivity closes this view model
 * through the navigation service.
 */
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class WebViewModel : MvxViewModel
    {
        private readonly IMvxNavigationService navigationService;

        public WebViewModel(IMvxNavigationService navigationService)
        {
            this.navigationService = navigationService;
        }

        /// <summary>
        /// Url stays null until Init or the setter is called.
        /// </summary>
        public void Init(string url)
        {
            Url = url;
        }

        public string Url { get; set; }

        public ICommand CloseActivity
        {
            get
            {
                // Each read returns a new command that closes this view model.
                return new MvxCommand(() =>
                {
                    navigationService.Close(this);
                });
            }
        }
    }
}
