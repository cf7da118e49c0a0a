/*
 * Exposes three URLs from the application configuration to a view. Each is read once in the
 * constructor and cached, so the getters keep returning those values even if the configuration
 * changes afterwards.
 */
using Belnenor.Core.Data;
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    public class AboutUsViewModel : MvxViewModel
    {
        private string aboutUsUrl;
        private string websiteUrl;
        private string facebookUrl;

        /// <summary>
        /// Requires ApplicationConfiguration to be available at construction, since all three
        /// values are copied here.
        /// </summary>
        public AboutUsViewModel(IAppConfigurationData appConfigurationData)
        {
            this.aboutUsUrl = appConfigurationData.ApplicationConfiguration.AboutUsUrl;
            this.websiteUrl = appConfigurationData.ApplicationConfiguration.WebsiteUrl;
            this.facebookUrl = appConfigurationData.ApplicationConfiguration.FacebookUrl;
        }

        public string AboutUsUrl
        {
            get
            {
                return this.aboutUsUrl;
            }
        }

        public string WebsiteUrl
        {
            get
            {
                return this.websiteUrl;
            }
        }

        public string FacebookUrl
        {
            get
            {
                return this.facebookUrl;
            }
        }
    }
}
