// Stands in for Mono.Android's Android.Content (Context, Intent, dialogs' listener types), Android.Content.PM,
// Android.Content.Res (Resources, TypedArray, AssetManager), Android.Manifest and Android.Resource's default-style attr
// ids. Resources reads the app's Resources/values/*.xml by the name each id has in the app's Resource class (see
// ResourceTable). StartActivity posts the start to the main looper (AndroidHost.StartActivity runs it).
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

    public static class Resource
    {
        public static class Attribute
        {
            public const int ButtonStyle = 0x01010048;
            public const int EditTextStyle = 0x0101006e;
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

        public virtual Resources Resources => AndroidHost.Resources;
        public virtual AssetManager Assets => AndroidHost.Assets;
        public virtual Context ApplicationContext => Application.Context;
        public virtual string PackageName => AndroidHost.PackageName;
        public virtual Resources.Theme Theme { get; } = new Resources.Theme();
        public virtual string GetString(int resId) => Resources.GetString(resId);
        public virtual Java.Lang.Object GetSystemService(string name) => AndroidHost.GetSystemService(this, name);
        public virtual Java.IO.File GetExternalFilesDir(string type) => AndroidHost.Directory("external", type);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => Theme.ObtainStyledAttributes(set, attrs, 0, 0);
        // Posted, as on Android: the activity starts after the main-thread work now running.
        public virtual void StartActivity(Intent intent) => Looper.MainLooper.Post(() => AndroidHost.StartActivity(this, intent));
    }

    public class ContextWrapper : Context
    {
        private readonly Context baseContext;
        public ContextWrapper(Context baseContext) { this.baseContext = baseContext; }
        public virtual Context BaseContext => baseContext ?? Application.Context;
    }

    [Flags]
    public enum ActivityFlags
    {
        GrantReadUriPermission = 0x1, SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x4000000,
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
        public Intent PutExtra(string name, int value) { Extras.PutInt(name, value); return this; }
        public Intent PutExtra(string name, IParcelable value) { Extras.PutParcelable(name, value); return this; }
        public int GetIntExtra(string name, int defaultValue) => Extras.GetInt(name, defaultValue);
        public bool HasExtra(string name) => Extras.ContainsKey(name);
    }

    public interface IDialogInterface : Java.Lang.IJavaObject
    {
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
    public enum ScreenOrientation { Landscape = 0 }

    [Flags]
    public enum ConfigChanges { KeyboardHidden = 0x20, Orientation = 0x80, ScreenSize = 0x400 }

    public enum Permission { Denied = -1, Granted = 0 }

    public class PackageManager : Java.Lang.Object
    {
    }

    public class ApplicationInfo : Java.Lang.Object
    {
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
        }

        private static ResourceTable table => AndroidHost.Table;

        public DisplayMetrics DisplayMetrics => AndroidHost.DisplayMetrics;
        public AssetManager Assets => AndroidHost.Assets;

        public string GetString(int id) => table.Value(id);
        public bool GetBoolean(int id) => bool.Parse(table.Value(id));
        public int GetInteger(int id) => int.Parse(table.Value(id), CultureInfo.InvariantCulture);
        public int GetColor(int id) => ResourceTable.ParseColor(table.Value(id));
        public float GetDimension(int id) => ResourceTable.ParseDimension(table.Value(id), DisplayMetrics);
        public int GetIdentifier(string name, string defType, string defPackage) => table.Identifier(name, defType);
        public string GetResourceName(int id) => table.Name(id, AndroidHost.PackageName);
        public string GetResourceTypeName(int id) => table.EntryOf(id).Type;
    }

    public class TypedArray : Java.Lang.Object
    {
        private readonly int[] attrs;
        public TypedArray(int[] attrs) { this.attrs = attrs ?? new int[0]; }
        public int GetResourceId(int index, int defValue) => defValue;
        public bool GetBoolean(int index, bool defValue) => defValue;
        public int GetInt(int index, int defValue) => defValue;
        public int GetColor(int index, int defValue) => defValue;
        public float GetDimension(int index, float defValue) => defValue;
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
    }

    public class ColorStateList : Java.Lang.Object
    {
        public ColorStateList(int defaultColor) { DefaultColor = defaultColor; }
        public int DefaultColor { get; }
    }
}
