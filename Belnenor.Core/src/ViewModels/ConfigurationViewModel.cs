namespace Belnenor.Core.ViewModels {
    /// <summary>
    /// Adds no members; all behavior is inherited from TranslatableViewModel.
    /// </summary>
    public class ConfigurationViewModel : TranslatableViewModel {

        /// <summary>
        /// Does nothing itself; the parameterless base constructor still runs first.
        /// </summary>
        public ConfigurationViewModel() {
            
        }

    }
}
