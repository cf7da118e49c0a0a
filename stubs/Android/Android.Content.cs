// Stands in for Mono.Android's Android.Content (Context, Intent, dialogs' listener types), Android.Content.PM,
// Android.Content.Res (Resources, TypedArray, AssetManager) and Android.Manifest. Resources reads the app's
// Resources/values/*.xml by the name each id has in the app's Resource class (see ResourceTable). StartActivity posts
// the start to the main looper (AndroidHost.StartActivity runs it).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Util;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
            public const string Internet = "android.permission.INTERNET";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
}

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string CameraService = "camera";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";

        protected Context() { }
        protected Context(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        public virtual Resources Resources => AndroidHost.Resources;
        public virtual AssetManager Assets => AndroidHost.Assets;
        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => AndroidHost.PackageName;
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();
        public virtual string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => string.Format(Resources.GetString(resId), formatArgs);
        public virtual Java.Lang.Object GetSystemService(string name) => AndroidHost.GetSystemService(this, name);
        public virtual Java.IO.File GetExternalFilesDir(string type) => AndroidHost.Directory("external", type);
        public virtual Java.IO.File FilesDir => AndroidHost.Directory("files", null);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => Theme.ObtainStyledAttributes(set, attrs, defStyleAttr, defStyleRes);
        // Posted, as on Android: the activity starts after the main-thread work now running.
        public virtual void StartActivity(Intent intent) => Looper.MainLooper.Post(() => AndroidHost.StartActivity(this, intent));
        public virtual void StartActivity(Type activityType) => StartActivity(new Intent(this, activityType));
    }

    public class ContextWrapper : Context
    {
        private readonly Context baseContext;
        public ContextWrapper(Context baseContext) { this.baseContext = baseContext; }
        protected ContextWrapper(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }
        public virtual Context BaseContext => baseContext ?? Application.Context;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, GrantWriteUriPermission = 0x2, NoHistory = 0x40000000, SingleTop = 0x20000000,
        NewTask = 0x10000000, ClearTop = 0x4000000, ClearTask = 0x8000, ReorderToFront = 0x20000,
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context packageContext, Type type) { ComponentType = type; }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Type = other.Type; Flags = other.Flags; ComponentType = other.ComponentType;
            Extras = new Bundle(other.Extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public ActivityFlags Flags { get; set; }
        // The activity type this intent starts (what Android resolves from the component name).
        public Type ComponentType { get; set; }
        public Bundle Extras { get; private set; } = new Bundle();

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.Extras.PutParcelable(ExtraIntent, target);
            chooser.PutExtra(ExtraTitle, title);
            return chooser;
        }

        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent PutExtra(string name, string value) { Extras.PutString(name, value); return this; }
        public Intent PutExtra(string name, bool value) { Extras.PutBoolean(name, value); return this; }
        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Extras.PutParcelable(name, value); return this; }
        public Intent PutExtra(string name, IParcelable[] value) { Extras.PutParcelableArray(name, value); return this; }
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public bool HasExtra(string name) => Extras.ContainsKey(name);
    }

    public interface IDialogInterface : Java.Lang.IJavaObject
    {
        void Cancel();
        void Dismiss();
    }

    public interface IDialogInterfaceOnDismissListener : Java.Lang.IJavaObject
    {
        void OnDismiss(IDialogInterface dialog);
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1, User = 2, Behind = 3, Sensor = 4, Nosensor = 5, SensorLandscape = 6 }

    [Flags]
    public enum ConfigChanges { Keyboard = 0x10, KeyboardHidden = 0x20, Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, Locale = 0x4 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageManager : Java.Lang.Object
    {
        public virtual Permission CheckPermission(string permission, string packageName) => AndroidHost.CheckPermission(permission);
    }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName => AndroidHost.PackageName;
        // The app's label: its ApplicationName string, else the package name.
        public string LoadLabel(PackageManager pm)
        {
            var id = AndroidHost.Resources.GetIdentifier("ApplicationName", "string", AndroidHost.PackageName);
            return id != 0 ? AndroidHost.Resources.GetString(id) : AndroidHost.PackageName;
        }
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public class NotFoundException : Java.Lang.RuntimeException
        {
            public NotFoundException(string message) : base(message) { }
        }

        public class Theme : Java.Lang.Object
        {
            public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(attrs);
            public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(attrs);
        }

        private static ResourceTable table => AndroidHost.Table;

        public DisplayMetrics DisplayMetrics => AndroidHost.DisplayMetrics;
        public AssetManager Assets => AndroidHost.Assets;
        public Configuration Configuration { get; } = new Configuration();

        public string GetString(int id) => table.Value(id);
        public string GetString(int id, params Java.Lang.Object[] formatArgs) => string.Format(GetString(id), formatArgs);
        public Java.Lang.ICharSequence GetText(int id) => new Java.Lang.String(GetString(id));
        public bool GetBoolean(int id) => bool.Parse(table.Value(id));
        public int GetInteger(int id) => int.Parse(table.Value(id), CultureInfo.InvariantCulture);
        public int GetColor(int id) => ResourceTable.ParseColor(table.Value(id));
        public int GetColor(int id, Theme theme) => GetColor(id);
        public float GetDimension(int id) => ResourceTable.ParseDimension(table.Value(id), DisplayMetrics);
        public int GetDimensionPixelSize(int id) => (int)Math.Round(GetDimension(id));
        public int GetIdentifier(string name, string defType, string defPackage) => table.Identifier(name, defType);
        public string GetResourceName(int id) => table.Name(id, AndroidHost.PackageName);
        public string GetResourceTypeName(int id) => table.EntryOf(id).Type;
    }

    public class Configuration : Java.Lang.Object
    {
        public Java.Util.Locale Locale { get; set; } = new Java.Util.Locale(CultureInfo.CurrentCulture.Name);
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly int[] attrs;
        public TypedArray(int[] attrs) { this.attrs = attrs ?? new int[0]; }
        public int Length() => attrs.Length;
        public bool HasValue(int index) => false;
        public int GetResourceId(int index, int defValue) => defValue;
        public bool GetBoolean(int index, bool defValue) => defValue;
        public int GetInt(int index, int defValue) => defValue;
        public int GetInteger(int index, int defValue) => defValue;
        public int GetColor(int index, int defValue) => defValue;
        public float GetDimension(int index, float defValue) => defValue;
        public int GetDimensionPixelSize(int index, int defValue) => defValue;
        public string GetString(int index) => null;
        public void Recycle() { }
    }

    public class AssetManager : Java.Lang.Object
    {
        private readonly Func<string> folder;
        public AssetManager(Func<string> folder) { this.folder = folder; }
        public string Folder => folder();
        public Stream Open(string fileName)
        {
            var path = Path.Combine(Folder ?? string.Empty, fileName);
            if (!File.Exists(path)) throw new Java.IO.FileNotFoundException(fileName);
            return File.OpenRead(path);
        }
        public string[] List(string path)
        {
            var dir = Path.Combine(Folder ?? string.Empty, path);
            if (!Directory.Exists(dir)) return new string[0];
            return Array.ConvertAll(Directory.GetFileSystemEntries(dir), Path.GetFileName);
        }
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int defaultColor) { DefaultColor = defaultColor; }
        public int DefaultColor { get; }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        public Locale(string language) { Language = language; }
        public string Language { get; }
        public static Locale Default => new Locale(CultureInfo.CurrentCulture.Name);
        public override string ToString() => Language;
    }
}
