// Stands in for Xamarin.Essentials (its served build throws off a device): the members Belnenor calls.
// SecureStorage keeps values in memory, one set per app data folder (AndroidHost.DataFolder), as Android keeps them
// with the app's data; DeviceInfo reports an Android phone.
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Android.App;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        static readonly ConcurrentDictionary<string, ConcurrentDictionary<string, string>> perDataFolder = new ConcurrentDictionary<string, ConcurrentDictionary<string, string>>();

        static ConcurrentDictionary<string, string> Values => perDataFolder.GetOrAdd(AndroidHost.DataFolder, _ => new ConcurrentDictionary<string, string>());

        public static Task<string> GetAsync(string key) => Task.FromResult(Values.TryGetValue(key, out var value) ? value : null);

        public static Task SetAsync(string key, string value)
        {
            Values[key] = value;
            return Task.CompletedTask;
        }

        public static bool Remove(string key) => Values.TryRemove(key, out _);
    }

    public enum DevicePlatform { Unknown, Android, iOS }

    public enum DeviceIdiom { Unknown, Phone, Tablet }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
    }
}
