/*
 * Turns image URLs served from the configured default CDN into URLs on a resize CDN. The
 * constructor classifies the device once through Xamarin.Essentials DeviceInfo. The resource-type
 * overload maps a resource kind and that device class to a target height. The width/height
 * overload then cuts the CDN host off the URL and encodes the storage name, file path and size as
 * Base64 JSON in the new URL's path. Missing configuration, or a URL not on the default CDN,
 * returns the URL unchanged.
 */
namespace Belnenor.Core.Services
{
    using System;
    using Belnenor.Core.Data;
    using Newtonsoft.Json;
    using Xamarin.Essentials;

    public class ResourcesManager : IResourcesManager
    {
        readonly IAppConfigurationData appConfigurationData;

        private const string resizeFit = "cover";
        private EDeviceType deviceType;
        public ResourcesManager(IAppConfigurationData appConfigurationData)
        {
            this.appConfigurationData = appConfigurationData;
            // iPad is the fallback for every case not matched below, including iOS tablets,
            // Android devices that are neither phone nor tablet, and other idioms.
            this.deviceType = EDeviceType.iPad;
            if (DeviceInfo.Platform == DevicePlatform.Android && DeviceInfo.Idiom == DeviceIdiom.Tablet)
            {
                this.deviceType = EDeviceType.Tablet;
            }
            else if (DeviceInfo.Idiom == DeviceIdiom.Phone)
            {
                this.deviceType = EDeviceType.Phone;
            }
        }

        public bool IsResizeEnabled
        {
            get
            {
                if (this.appConfigurationData.ResourcesConfiguration == null)
                {
                    return false;
                }

                return this.appConfigurationData.ResourcesConfiguration.ResizeEnabled;
            }
        }

        /// <summary>
        /// The short-circuit guarantees ResourcesConfiguration is non-null before
        /// ContentResizeEnabled is read, because IsResizeEnabled returns false when it is null.
        /// </summary>
        public bool IsContentResizeEnabled => this.IsResizeEnabled && this.appConfigurationData.ResourcesConfiguration.ContentResizeEnabled;

        public string GetResizeImageUrl(string url, int width, int height)
        {
            string defaultCDN = this.appConfigurationData.ResourcesConfiguration?.DefaultCDN;
            string resizeCDN = this.appConfigurationData.ResourcesConfiguration?.ResizeCDN;
            string defaultStorageName = this.appConfigurationData.ResourcesConfiguration?.DefaultStorageName;


            // If any one of the three settings is null or empty, the URL is returned as given,
            // whatever width and height were requested.
            if (string.IsNullOrEmpty(defaultCDN) || string.IsNullOrEmpty(resizeCDN) || string.IsNullOrEmpty(defaultStorageName))
            {
                return url;
            }

            // cutting DefaultCDN from url
            var defaultCDNIndex = url.IndexOf(defaultCDN, StringComparison.OrdinalIgnoreCase);
            if (defaultCDNIndex < 0)
            {
                return url;
            }

            var filePath = url.Remove(0, defaultCDNIndex + defaultCDN.Length + 1);

            // create the parameters
            var paramObj = new Param<string, string, Fit<Resize<int, int, string>>>(defaultStorageName, filePath, new Fit<Resize<int, int, string>>(new Resize<int, int, string>(width, height, resizeFit)));
            var jsonString = JsonConvert.SerializeObject(paramObj);
            // The JSON is turned into UTF-8 bytes and then into standard Base64, which becomes the
            // whole path of the resize URL.
            var paramBase64 = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(jsonString));
            return $"https://{resizeCDN}/{paramBase64}";
        }

        public string GetResizeImageUrl(string url, EResizeResourceType type)
        {
            // -1 means no value was chosen. Width stays -1 in every case, so resized URLs are
            // requested by height alone, for example a Lesson on a phone calls
            // GetResizeImageUrl(url, -1, 768).
            int width = -1;
            int height = -1;

            switch (type)
            {
                case EResizeResourceType.Section:
                    if (this.deviceType == EDeviceType.iPad)
                    {
                        return url;
                    }
                    height = 300;
                    break;
                case EResizeResourceType.Map:
                    if (this.deviceType == EDeviceType.iPad)
                    {
                        return url;
                    }
                    height = 300;
                    break;
                case EResizeResourceType.Lesson:
                    if (this.deviceType == EDeviceType.iPad)
                    {
                        return url;
                    }
                    height = 768;
                    break;
                case EResizeResourceType.ProgressbarThumbnail:
                    // Thumbnails are resized on every device class, iPad included: 100 on phones
                    // and 150 otherwise.
                    height = this.deviceType == EDeviceType.Phone ? 100 : 150;
                    break;
                default:
                    break;
            }

            // Reached with both values at -1 only for types without a case, which are returned
            // unresized.
            if (height == -1 && width == -1)
            {
                return url;
            }

            return this.GetResizeImageUrl(url, width, height);
        } 
    }
}
