using Belnenor.Core.Types;
using Belnenor.ServerApi.Interfaces;
using MvvmCross.Core.Navigation;
using MvvmCross.Platform.IoC;
using MvvmCross.Plugins.JsonLocalization;

namespace Belnenor.Core.ViewModels {
    /// <summary>
    /// Screen model for settings; all translation behaviour comes from TranslatableViewModel.
    /// </summary>
    public class ConfigurationViewModel : TranslatableViewModel {

        public ConfigurationViewModel() {
            
        }

    }
}
