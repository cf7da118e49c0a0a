// Stands in for MvvmCross localization and its JSON localization plugin (MvvmCross is not served here):
// written from Belnenor's callers (App, AppLanguageTextBuilder, LanguageManager, TranslatableViewModel).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using MvvmCross.Converters;
using MvvmCross.Localization;

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string key);
    }

    /// <summary>Looks texts up in one text set through the IMvxTextProvider registered in IoC.</summary>
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        readonly string namespaceKey;
        readonly string typeKey;

        public MvxLanguageBinder(string namespaceKey, string typeKey)
        {
            this.namespaceKey = namespaceKey;
            this.typeKey = typeKey;
        }

        public string GetText(string key) => Mvx.IoCProvider.Resolve<IMvxTextProvider>().GetText(namespaceKey, typeKey, key);
    }

    /// <summary>Binding converter: the bound value is a language binder, the parameter the text key.</summary>
    public class MvxLanguageConverter : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is IMvxLanguageBinder binder ? binder.GetText(parameter as string) : value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            => throw new NotSupportedException("Texts can't be converted back");
    }
}

namespace MvvmCross.Plugin.JsonLocalization
{
    public interface IMvxTextProviderBuilder
    {
        void LoadResources(string whichLocalization);
    }

    /// <summary>
    /// Texts kept per (namespace, type, key). A key missing from the loaded texts gives the key itself.
    /// </summary>
    public class MvxJsonDictionaryTextProvider : IMvxTextProvider
    {
        readonly Dictionary<string, string> texts = new Dictionary<string, string>();

        public string GetText(string namespaceKey, string typeKey, string name)
        {
            lock (texts) return texts.TryGetValue(MakeKey(namespaceKey, typeKey, name), out var text) ? text : name;
        }

        public void Clear()
        {
            lock (texts) texts.Clear();
        }

        /// <summary>Adds a flat JSON object { "key": "text", ... } as the texts of one text set.</summary>
        public void LoadJsonFromText(string namespaceKey, string typeKey, string json)
        {
            var options = new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            var entries = JsonSerializer.Deserialize<Dictionary<string, string>>(json, options);
            lock (texts)
                foreach (var entry in entries)
                    texts[MakeKey(namespaceKey, typeKey, entry.Key)] = entry.Value;
        }

        static string MakeKey(string namespaceKey, string typeKey, string name) => $"{namespaceKey}|{typeKey}|{name}";
    }

    /// <summary>
    /// Loads one JSON file per text set: the default texts from {root}/{file}.json, then a localization's
    /// {root}/{localization}/{file}.json over them (a key it lacks keeps its default text).
    /// Paths are read through ReadResourceText, by default relative to AppContext.BaseDirectory.
    /// The default texts are loaded on construction; LoadResources refills the same TextProvider.
    /// </summary>
    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        /// <summary>Reads a text file by its path relative to the app's files; null when there is none.</summary>
        public static Func<string, string> ReadResourceText { get; set; } = ReadFromBaseDirectory;

        readonly string generalNamespaceKey;
        readonly string rootFolderForResources;
        readonly MvxJsonDictionaryTextProvider provider = new MvxJsonDictionaryTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
        {
            this.generalNamespaceKey = generalNamespaceKey;
            this.rootFolderForResources = rootFolderForResources;
            LoadResources(string.Empty);
        }

        /// <summary>Type key of each text set, and the name of its file (without .json).</summary>
        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public IMvxTextProvider TextProvider => provider;

        public void LoadResources(string whichLocalization)
        {
            provider.Clear();
            foreach (var file in ResourceFiles)
            {
                Load(file.Key, Path.Combine(rootFolderForResources, file.Value + ".json"));
                if (!string.IsNullOrEmpty(whichLocalization))
                    Load(file.Key, Path.Combine(rootFolderForResources, whichLocalization, file.Value + ".json"));
            }
        }

        void Load(string typeKey, string path)
        {
            var json = ReadResourceText(path);
            if (json != null)
                provider.LoadJsonFromText(generalNamespaceKey, typeKey, json);
        }

        static string ReadFromBaseDirectory(string path)
        {
            var fullPath = Path.Combine(AppContext.BaseDirectory, path);
            return File.Exists(fullPath) ? File.ReadAllText(fullPath) : null;
        }
    }
}
