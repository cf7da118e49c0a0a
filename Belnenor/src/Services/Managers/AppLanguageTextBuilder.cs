/*
 * Configures MvvmCross JSON localization to load a single resource file,
 * Constants.SharedResources, from Constants.RootFolderForResources, using an empty general
 * namespace.
 */
namespace Belnenor.Services.Managers
{
    using System.Collections.Generic;

    using MvvmCross.Plugin.JsonLocalization;

    public class AppLanguageTextBuilder : MvxTextProviderBuilder
    {
        public AppLanguageTextBuilder()
            : base(string.Empty, Constants.RootFolderForResources)
        {
        }

        protected override IDictionary<string, string> ResourceFiles =>
            new Dictionary<string, string>
            {
                {Constants.SharedResources, Constants.SharedResources},
            };
    }
}
