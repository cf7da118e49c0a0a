using Android.Content;
using Belnenor.Core.ViewModels;

namespace Belnenor.Android.Widgets.SlidingPopup
{
    /// <summary>
    /// Shop kit popup; the layout binds the kit's name, price, images and order command.
    /// </summary>
    public class KitMvxSlidingPopUp : MvxSlidingPopupFragment
    {
        public KitMvxSlidingPopUp(Context context, int layoutResId, ShopKitViewModel viewModel)
            : base(context, layoutResId, viewModel)
        {
        }
    }
}
