using Belnenor.Models;
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// One project in the user's or the peers' gallery.
    /// </summary>
    public class UserProjectCellViewModel : MvxViewModel
    {
        public string MainThumbImage { get; }

        public UserProjectCellViewModel(UserProject userProject)
        {
            MainThumbImage = userProject.MainThumbImage;
        }
    }
}
