using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// One image of a shop kit.
    /// </summary>
    public class ShopKitImageViewModel : MvxViewModel
    {
        public string ImageUrl { get; }

        public ShopKitImageViewModel(string imageUrl)
        {
            ImageUrl = imageUrl;
        }
    }
}
