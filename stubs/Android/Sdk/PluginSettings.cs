// Stands in for Plugin.Settings (Xam.Plugins.Settings, not served): ISettings and CrossSettings.Current as Belnenor
// calls them. Values are kept in memory for the life of the process, one set per app data folder
// (AndroidHost.DataFolder), as Android keeps them with the app's data.
using System.Collections.Concurrent;
using Android.App;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
    public interface ISettings
    {
        string GetValueOrDefault(string key, string defaultValue);
        bool GetValueOrDefault(string key, bool defaultValue);
        bool AddOrUpdateValue(string key, string value);
        bool AddOrUpdateValue(string key, bool value);
        void Remove(string key);
    }
}

namespace Plugin.Settings
{
    public class InMemorySettings : ISettings
    {
        readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public string GetValueOrDefault(string key, string defaultValue) => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public bool GetValueOrDefault(string key, bool defaultValue) => values.TryGetValue(key, out var v) && v is bool b ? b : defaultValue;

        public bool AddOrUpdateValue(string key, string value) => Set(key, value);

        public bool AddOrUpdateValue(string key, bool value) => Set(key, value);

        public void Remove(string key) => values.TryRemove(key, out _);

        bool Set(string key, object value)
        {
            values[key] = value;
            return true;
        }
    }

    public static class CrossSettings
    {
        static readonly ConcurrentDictionary<string, ISettings> perDataFolder = new ConcurrentDictionary<string, ISettings>();

        public static ISettings Current => perDataFolder.GetOrAdd(AndroidHost.DataFolder, _ => new InMemorySettings());
    }
}
