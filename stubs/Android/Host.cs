// The Android host that the stand-in puts in place of the device: which activities have opened and which dialogs
// and popup menus are shown, the app's resources (read from its Resources folder by the names in its Resource class),
// system services, the views handed out for ids, and what its one camera sees. Not an Android API: tests and examples
// read and set it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public static class AndroidHost
    {
        private static readonly object gate = new object();
        private static readonly List<Activity> started = new List<Activity>();
        private static readonly List<Java.Lang.Object> shown = new List<Java.Lang.Object>();
        private static readonly List<Intent> sent = new List<Intent>();
        private static Type resourceType;
        private static string resourcesFolder, assetsFolder, packageName, foundPackageName, dataFolder;
        private static ResourceTable table;
        private static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        // The app's generated Resource class (nested String, Color, Id, Layout ... classes of int constants).
        // Default: the first loaded type named "Resource" with a nested "String" class, preferring the assembly
        // of the first activity started.
        public static Type ResourceType
        {
            get => resourceType ??= FindResourceType(null);
            set { resourceType = value; Reload(); }
        }

        // The app's Resources folder (values/, layout/, menu/ ...). Default: "Resources" next to the assembly of
        // ResourceType.
        public static string ResourcesFolder
        {
            get => resourcesFolder ?? Beside("Resources");
            set { resourcesFolder = value; Reload(); }
        }

        // The app's Assets folder (fonts ...). Default: "Assets" next to the Resources folder.
        public static string AssetsFolder
        {
            get => assetsFolder ?? Path.Combine(Path.GetDirectoryName(Path.GetFullPath(ResourcesFolder)) ?? ".", "Assets");
            set => assetsFolder = value;
        }

        // Default: the package of AndroidManifest.xml (or Properties/AndroidManifest.xml) beside the Resources folder,
        // else the Resource class's namespace in lower case.
        public static string PackageName
        {
            get => packageName ?? (ResourceType == null ? "app" : foundPackageName ??= ManifestPackage() ?? ResourceType.Namespace?.ToLowerInvariant());
            set => packageName = value;
        }

        // Where GetExternalFilesDir and the app's files folder point. Default: a folder under the temp path.
        public static string DataFolder
        {
            get => dataFolder ?? Path.Combine(Path.GetTempPath(), "android-host", PackageName);
            set => dataFolder = value;
        }

        public static DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics
        {
            WidthPixels = 1920, HeightPixels = 1080, Xdpi = 160, Ydpi = 160, DensityDpi = DisplayMetricsDensity.Default, Density = 1f, ScaledDensity = 1f,
        };

        // Permissions answered Granted; any other is Denied. Default: all that the app asks for.
        public static ISet<string> GrantedPermissions { get; } = new HashSet<string>
        {
            Manifest.Permission.Camera, Manifest.Permission.RecordAudio, Manifest.Permission.Internet, Manifest.Permission.WriteExternalStorage,
        };

        public static Resources Resources { get; } = new Resources();

        // The id/name map and values, read once the app's Resource class is known (empty until then).
        public static ResourceTable Table
        {
            get
            {
                lock (gate)
                {
                    if (table != null) return table;
                    var type = ResourceType;
                    var read = new ResourceTable(type, ResourcesFolder);
                    return type == null ? read : table = read;
                }
            }
        }
        public static AssetManager Assets { get; } = new AssetManager(() => AssetsFolder);
        public static IWindowManager WindowManager { get; } = new HostWindowManager();

        // Every activity started, in order.
        public static IReadOnlyList<Activity> Started { get { lock (gate) return started.ToList(); } }
        // The last started activity that is not finishing.
        public static Activity Current { get { lock (gate) return started.LastOrDefault(a => !a.IsFinishing); } }
        // The dialogs and popup menus shown, the last shown last (each once; IsShowing tells whether it still is).
        public static IReadOnlyList<Java.Lang.Object> Shown { get { lock (gate) return shown.ToList(); } }
        // The intents no activity of the app takes (a web page, an e-mail, a share), handed on to other apps, in order.
        public static IReadOnlyList<Intent> Sent { get { lock (gate) return sent.ToList(); } }

        // What the back camera sees: the JPEG a still capture delivers, and the video a recording writes.
        public static byte[] CameraPicture { get; set; } = new byte[0];
        public static byte[] CameraVideo { get; set; } = new byte[0];

        // Starts an activity as the launcher does.
        public static T Launch<T>() where T : Activity => (T)Launch(typeof(T));
        public static Activity Launch(Type activityType)
        {
            resourceType ??= FindResourceType(activityType.Assembly);
            // On Android Environment.SpecialFolder.Personal is the app's files folder; .NET here reads it from XDG_DOCUMENTS_DIR.
            System.Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", Directory("files", null).AbsolutePath);
            return StartActivity(Application.Context, new Intent(Application.Context, activityType) { Action = Intent.ActionMain });
        }

        // As main-thread work, creates the intent's activity, records it and runs OnCreate(null), OnStart, OnResume;
        // the activity in front pauses before and stops after. The previous activity finishes when its [Activity]
        // has NoHistory. With ClearTop and SingleTop a live activity of that type gets the intent (OnNewIntent)
        // instead, and those started after it finish. (The app's Context.StartActivity posts this.)
        public static Activity StartActivity(Context from, Intent intent)
        {
            var type = intent.ComponentType;
            if (type == null || !typeof(Activity).IsAssignableFrom(type))
            {
                lock (gate) sent.Add(intent);
                return null;
            }
            Activity activity = null;
            Android.OS.Looper.MainLooper.Run(() =>
            {
                List<Activity> live;
                Activity front;
                lock (gate) { live = started.Where(a => !a.IsFinishing).ToList(); front = started.LastOrDefault(a => a.LifecycleState == "Resumed"); }
                var previous = live.LastOrDefault();
                activity = intent.Flags.HasFlag(ActivityFlags.ClearTop | ActivityFlags.SingleTop) ? live.LastOrDefault(a => a.GetType() == type) : null;
                if (activity != null)
                {
                    foreach (var above in live.Skip(live.IndexOf(activity) + 1)) above.PerformFinish();
                    activity.PerformNewIntent(intent);
                    return;
                }
                resourceType ??= FindResourceType(type.Assembly);
                activity = (Activity)Activator.CreateInstance(type);
                activity.Intent = intent;
                lock (gate) started.Add(activity);
                front?.PerformPause();
                activity.PerformStart(null);
                front?.PerformStop();
                if (previous != null && previous.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) previous.PerformFinish();
            });
            return activity;
        }

        // After the main-thread work now running: pauses the finishing activity, brings back the one below when it
        // was in front, then stops and destroys it.
        internal static void Finished(Activity activity) => Android.OS.Looper.MainLooper.Post(() =>
        {
            var inFront = activity.LifecycleState == "Resumed";
            activity.PerformPause();
            if (inFront) Current?.PerformResume();
            activity.PerformDestroy();
        });

        internal static void Showing(Java.Lang.Object window)
        {
            lock (gate) { shown.Remove(window); shown.Add(window); }
        }

        public static void FinishAll()
        {
            foreach (var a in Started.Where(a => !a.IsFinishing)) a.PerformFinish();
        }

        // Forgets what opened and the cached resources and services (the settings stay).
        public static void Reset()
        {
            lock (gate) { started.Clear(); shown.Clear(); sent.Clear(); services.Clear(); }
            Reload();
        }

        public static Permission CheckPermission(string permission) => GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static Java.Lang.Object GetSystemService(Context context, string name)
        {
            lock (gate)
            {
                if (services.TryGetValue(name, out var service)) return service;
                service = name switch
                {
                    Context.CameraService => new Android.Hardware.Camera2.CameraManager(),
                    Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
                    Context.WindowService => (Java.Lang.Object)WindowManager,
                    _ => null,
                };
                if (service != null) services[name] = service;
                return service;
            }
        }

        public static Java.IO.File Directory(string kind, string type)
        {
            var path = Path.Combine(DataFolder, kind, type ?? string.Empty);
            System.IO.Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        // The view handed out for an id that was not added to the tree: the type the app's layouts give that id
        // when it fits the asked type, else the asked type, else View.
        public static View CreateView(Context context, int id, Type asked)
        {
            var type = Table.LayoutViewType(id);
            if (type == null || (asked != null && !asked.IsAssignableFrom(type))) type = asked ?? typeof(View);
            var view = NewView(type, context ?? Application.Context);
            view.Id = id;
            return view;
        }

        // The view for a layout: its root element's type (not inflated further), a FrameLayout when unknown.
        public static View CreateLayoutView(Context context, int layoutId)
        {
            var (type, id) = Table.LayoutRoot(layoutId);
            var view = NewView(type ?? typeof(Android.Widget.FrameLayout), context ?? Application.Context);
            if (id != 0) view.Id = id;
            return view;
        }

        public static IEnumerable<(int Id, string Title)> MenuItems(int menuId) => Table.MenuItems(menuId);

        private static View NewView(Type type, Context context)
        {
            if (type.IsAbstract) type = typeof(ViewGroup).IsAssignableFrom(type) ? typeof(Android.Widget.FrameLayout) : typeof(View);
            var withContext = type.GetConstructor(new[] { typeof(Context) });
            if (withContext != null) return (View)withContext.Invoke(new object[] { context });
            var withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (withAttrs != null) return (View)withAttrs.Invoke(new object[] { context, null });
            var full = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet), typeof(int), typeof(int) });
            if (full != null) return (View)full.Invoke(new object[] { context, null, 0, 0 });
            return (View)Activator.CreateInstance(type, context);
        }

        private static void Reload()
        {
            lock (gate) { table = null; foundPackageName = null; }
        }

        private static string Beside(string folder)
        {
            var location = ResourceType?.Assembly.Location;
            var dir = string.IsNullOrEmpty(location) ? AppContext.BaseDirectory : Path.GetDirectoryName(location);
            return Path.Combine(dir, folder);
        }

        private static string ManifestPackage()
        {
            var dir = Path.GetDirectoryName(Path.GetFullPath(ResourcesFolder)) ?? ".";
            var manifest = new[] { Path.Combine(dir, "AndroidManifest.xml"), Path.Combine(dir, "Properties", "AndroidManifest.xml") }.FirstOrDefault(File.Exists);
            return manifest != null ? (string)XDocument.Load(manifest).Root?.Attribute("package") : null;
        }

        private static Type FindResourceType(Assembly preferred)
        {
            static bool IsResource(Type t) => t.Name == "Resource" && !t.IsNested && t.GetNestedType("String") != null;
            if (preferred != null)
            {
                var own = SafeTypes(preferred).FirstOrDefault(IsResource);
                if (own != null) return own;
            }
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(SafeTypes).FirstOrDefault(IsResource);
        }

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try { return assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); }
        }

        private sealed class HostWindowManager : Java.Lang.Object, IWindowManager
        {
            public Display DefaultDisplay { get; } = new Display();
        }
    }
}

namespace Android.Content.Res
{
    // Ids of the app's Resource class mapped to (type, name), and the values of Resources/values/*.xml.
    public sealed class ResourceTable
    {
        public sealed record Entry(string Type, string Name);

        private static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>
        {
            ["Animation"] = "anim", ["Animator"] = "animator", ["Attribute"] = "attr", ["Boolean"] = "bool", ["Color"] = "color",
            ["Dimension"] = "dimen", ["Drawable"] = "drawable", ["Id"] = "id", ["Integer"] = "integer", ["Layout"] = "layout",
            ["Menu"] = "menu", ["Mipmap"] = "mipmap", ["String"] = "string", ["Style"] = "style", ["Xml"] = "xml", ["Raw"] = "raw",
            ["Array"] = "array", ["Font"] = "font", ["Plurals"] = "plurals",
        };

        private readonly string folder;
        private readonly Dictionary<int, Entry> entries = new Dictionary<int, Entry>();
        private readonly Dictionary<(string, string), int> ids = new Dictionary<(string, string), int>();
        private readonly Dictionary<(string, string), string> values = new Dictionary<(string, string), string>();
        private Dictionary<string, string> idViewTypes;
        private readonly ConcurrentDictionary<string, XElement> layouts = new ConcurrentDictionary<string, XElement>();

        public ResourceTable(Type resourceType, string resourcesFolder)
        {
            folder = resourcesFolder;
            foreach (var nested in resourceType?.GetNestedTypes() ?? new Type[0])
            {
                if (nested.Name == "Styleable") continue;
                var type = typeNames.TryGetValue(nested.Name, out var t) ? t : nested.Name.ToLowerInvariant();
                foreach (var field in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                {
                    var id = (int)field.GetValue(null);
                    entries[id] = new Entry(type, field.Name);
                    ids[(type, field.Name)] = id;
                }
            }
            var valuesDir = Path.Combine(folder ?? string.Empty, "values");
            if (!Directory.Exists(valuesDir)) return;
            foreach (var file in Directory.GetFiles(valuesDir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                foreach (var e in XDocument.Load(file).Root?.Elements() ?? Enumerable.Empty<XElement>())
                {
                    var name = (string)e.Attribute("name");
                    if (name == null) continue;
                    var type = e.Name.LocalName switch { "item" => (string)e.Attribute("type"), "dimen" => "dimen", var n => n };
                    if (type != null) values[(type, name.Replace('.', '_'))] = e.Value;
                }
        }

        public Entry EntryOf(int id) => entries.TryGetValue(id, out var e) ? e : throw new Resources.NotFoundException($"Resource ID #0x{id:x}");

        // The text of a value resource, with references (@color/x) followed and string escapes undone.
        public string Value(int id)
        {
            var e = EntryOf(id);
            return Value(e.Type, e.Name, 0) ?? throw new Resources.NotFoundException($"{e.Type}/{e.Name} (#0x{id:x}) has no value in {folder}");
        }

        private string Value(string type, string name, int depth)
        {
            if (!values.TryGetValue((type, name), out var raw)) return null;
            var text = raw.Trim();
            if (depth < 8 && text.StartsWith("@") && !text.StartsWith("@android:") && text.Contains('/'))
            {
                var slash = text.IndexOf('/');
                return Value(text.Substring(1, slash - 1), text.Substring(slash + 1), depth + 1) ?? text;
            }
            return type == "string" ? Unescape(raw) : text;
        }

        private static string Unescape(string raw)
        {
            var s = raw.Trim();
            if (s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"') s = s.Substring(1, s.Length - 2);
            return s.Replace("\\n", "\n").Replace("\\'", "'").Replace("\\\"", "\"").Replace("\\@", "@").Replace("\\?", "?");
        }

        public int Identifier(string name, string defType)
        {
            var colon = name.IndexOf(':');
            if (colon >= 0) name = name.Substring(colon + 1);
            var slash = name.IndexOf('/');
            if (slash >= 0) { defType = name.Substring(0, slash); name = name.Substring(slash + 1); }
            return ids.TryGetValue((defType, name), out var id) ? id : 0;
        }

        public string Name(int id, string package) { var e = EntryOf(id); return $"{package}:{e.Type}/{e.Name}"; }

        public static int ParseColor(string text)
        {
            var hex = text.Trim().TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4) hex = string.Concat(hex.Select(c => new string(c, 2)));
            var value = uint.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            if (hex.Length == 6) value |= 0xFF000000;
            return unchecked((int)value);
        }

        public static float ParseDimension(string text, DisplayMetrics metrics)
        {
            var t = text.Trim();
            var i = t.Length;
            while (i > 0 && char.IsLetter(t[i - 1])) i--;
            var number = float.Parse(t.Substring(0, i), NumberStyles.Float, CultureInfo.InvariantCulture);
            var unit = t.Substring(i) switch
            {
                "dp" or "dip" => ComplexUnitType.Dip, "sp" => ComplexUnitType.Sp, "pt" => ComplexUnitType.Pt,
                "in" => ComplexUnitType.In, "mm" => ComplexUnitType.Mm, _ => ComplexUnitType.Px,
            };
            return TypedValue.ApplyDimension(unit, number, metrics);
        }

        // The view type that the app's layouts give an id (element name as an Android widget or a type name).
        public Type LayoutViewType(int id)
        {
            if (!entries.TryGetValue(id, out var e) || e.Type != "id") return null;
            if (idViewTypes == null)
            {
                var map = new Dictionary<string, string>();
                foreach (var (element, name) in LayoutElements()) if (!map.ContainsKey(name)) map[name] = element;
                idViewTypes = map;
            }
            return idViewTypes.TryGetValue(e.Name, out var el) ? ViewType(el) : null;
        }

        // A layout's root element, read from its file once (null when there is no such file).
        public XElement Layout(string name) => layouts.GetOrAdd(name, n =>
        {
            var file = Path.Combine(folder ?? string.Empty, "layout", n + ".xml");
            return File.Exists(file) ? XDocument.Load(file).Root : null;
        });
        private XElement Layout(int layoutId) => entries.TryGetValue(layoutId, out var e) && e.Type == "layout" ? Layout(e.Name) : null;

        // The root element's view type and id of a layout.
        public (Type, int) LayoutRoot(int layoutId)
        {
            var root = Layout(layoutId);
            if (root == null || root.Name.LocalName == "merge") return (null, 0);
            var idName = IdName(root);
            return (ViewType(root.Name.LocalName), idName != null && ids.TryGetValue(("id", idName), out var id) ? id : 0);
        }

        // The fragments that the <fragment android:id="@+id/..." android:name|class="..."> elements of a layout name.
        public IEnumerable<(Type Type, int Id)> LayoutFragments(int layoutId)
        {
            foreach (var el in Layout(layoutId)?.DescendantsAndSelf().Where(x => x.Name.LocalName == "fragment") ?? Enumerable.Empty<XElement>())
            {
                var name = el.Attributes().FirstOrDefault(a => a.Name.LocalName == "name")?.Value ?? (string)el.Attribute("class");
                var type = name == null ? null : AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                    .Select(a => a.GetType(name, false, true)).FirstOrDefault(t => t != null);
                var idName = IdName(el);
                if (type != null) yield return (type, idName != null && ids.TryGetValue(("id", idName), out var id) ? id : 0);
            }
        }

        public IEnumerable<(int Id, string Title)> MenuItems(int menuId)
        {
            if (!entries.TryGetValue(menuId, out var e)) yield break;
            var file = Path.Combine(folder ?? string.Empty, "menu", e.Name + ".xml");
            if (!File.Exists(file)) yield break;
            foreach (var item in XDocument.Load(file).Root.Elements().Where(x => x.Name.LocalName == "item"))
            {
                var idName = IdName(item);
                var title = item.Attributes().FirstOrDefault(a => a.Name.LocalName == "title")?.Value ?? string.Empty;
                if (title.StartsWith("@string/") && values.ContainsKey(("string", title.Substring(8)))) title = Value("string", title.Substring(8), 0);
                yield return (idName != null && ids.TryGetValue(("id", idName), out var id) ? id : 0, title);
            }
        }

        private IEnumerable<(string Element, string IdName)> LayoutElements()
        {
            var dir = Path.Combine(folder ?? string.Empty, "layout");
            if (!Directory.Exists(dir)) yield break;
            foreach (var file in Directory.GetFiles(dir, "*.xml").OrderBy(f => f, StringComparer.Ordinal))
                foreach (var el in XDocument.Load(file).Descendants())
                {
                    var idName = IdName(el);
                    var name = el.Name.LocalName == "view" ? (string)el.Attribute("class") : el.Name.LocalName;
                    if (idName != null && name != null && name != "fragment" && name != "include") yield return (name, idName);
                }
        }

        private static string IdName(XElement el)
        {
            var id = el.Attributes().FirstOrDefault(a => a.Name.LocalName == "id")?.Value;
            if (id == null) return null;
            var slash = id.IndexOf('/');
            return slash >= 0 ? id.Substring(slash + 1) : null;
        }

        private static readonly Dictionary<string, Type> viewTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);

        // An element name as a view type: Android.Widget/Android.Views/AndroidX types by simple name, else a
        // loaded type by full name (case-insensitive, as Xamarin lower-cases the namespace in layouts).
        public static Type ViewType(string element)
        {
            lock (viewTypes)
            {
                if (viewTypes.TryGetValue(element, out var known)) return known;
                Type type = null;
                if (!element.Contains('.'))
                    type = typeof(View).Assembly.GetType("Android.Widget." + element) ?? typeof(View).Assembly.GetType("Android.Views." + element);
                else
                    type = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .Select(a => a.GetType(element, false, true))
                        .FirstOrDefault(t => t != null && typeof(View).IsAssignableFrom(t));
                if (type != null && !typeof(View).IsAssignableFrom(type)) type = null;
                return viewTypes[element] = type;
            }
        }
    }
}
