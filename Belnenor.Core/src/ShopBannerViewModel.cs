/*
 * Supplies the shop banner's image, link and text from the shop section of the application
 * configuration, and records a banner click as an analytics event. Each property reads the
 * configuration again on every get, so the values follow whatever the injected configuration data
 * holds at that moment.
 */
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Belnenor.Models.DTO;
using System.Collections.Generic;
using MvvmCross;


namespace Belnenor.Core
{
    public class ShopBannerViewModel : TranslatableViewModel
    {
        readonly IAppConfigurationData appConfigurationData;

        public ShopBannerViewModel(IAppConfigurationData appConfigurationData)
        {
            this.appConfigurationData = appConfigurationData;
        }

        public string ShopImageUrl
        {
            get
            {
                return appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerImageUrl;
            }
        }

        public string ShopUrl
        {
            get
            {
                return appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerUrl;
            }
        }

        public string ShopText
        {
            get
            {
                // Configured banner text wins when it is non-empty; a null or empty value falls
                // back to GetText with the key shopText.
                if (!string.IsNullOrEmpty(appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerText))
                {
                    return appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerText;
                }

                return GetText("shopText");
            }
        }

        public void ReportClick()
        {
            // The analytics service is resolved from the MvvmCross container at click time instead
            // of being injected through the constructor.
            IAnalyticsServices analyticsServices = Mvx.IoCProvider.Resolve<IAnalyticsServices>();
            analyticsServices.TrackEvent("Shop Click", new Dictionary<object, object>
                {
                    {"Type",         EShopClickType.Banner.ToString()}
                });
        }
    }
}
