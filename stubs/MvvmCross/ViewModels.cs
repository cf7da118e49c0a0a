// Stands in for MvvmCross view models (MvvmCross is not served here): written from Belnenor's callers.
namespace MvvmCross.ViewModels
{
    public interface IMvxViewModel { }
}
