using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// View model with no state or behaviour of its own.
    /// </summary>
    public class MaterialTooltipViewModel : MvxViewModel
    {
        public MaterialTooltipViewModel()
        {
        }
    }
}
