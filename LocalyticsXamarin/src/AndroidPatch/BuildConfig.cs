/*
 * Binds a Java BuildConfig class to .NET: its build constants appear as C# consts, and the default
 * constructor creates the Java object through JNI using a class handle and constructor method ID
 * that are each looked up once and cached in static fields.
 */
namespace LocalyticsXamarin.AndroidPatch
{
	/// <summary>
	/// Automatically generated file. DO NOT MODIFY
	/// </summary>
	[global::Android.Runtime.RegisterAttribute("com/localytics/androidpatch/BuildConfig", DoNotGenerateAcw=true)]
	public sealed class BuildConfig : global::Java.Lang.Object
	{
		/// <summary>
		/// Each RegisterAttribute names the Java field the following constant mirrors; as C#
		/// consts, the values are copied into the code that uses them.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute("APPLICATION_ID")]
		public const string ApplicationId = "com.localytics.androidpatch";
		[global::Android.Runtime.RegisterAttribute("BUILD_TYPE")]
		public const string BuildType = "release";

		[global::Android.Runtime.RegisterAttribute("DEBUG")]
		public const bool Debug = false;

		[global::Android.Runtime.RegisterAttribute("FLAVOR")]
		public const string Flavor = "";

		[global::Android.Runtime.RegisterAttribute("VERSION_CODE")]
		public const int VersionCode = 1;

		[global::Android.Runtime.RegisterAttribute("VERSION_NAME")]
		public const string VersionName = "1.0";
		
		internal static new global::System.IntPtr java_class_handle;
		/// <summary>
		/// FindClass stores the class handle in java_class_handle on first use and returns that
		/// stored handle afterwards.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
			get {
				return global::Android.Runtime.JNIEnv.FindClass ("com/localytics/androidpatch/BuildConfig", ref java_class_handle);
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BuildConfig); }
		}

		internal BuildConfig (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static global::System.IntPtr id_ctor;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.androidpatch']/class[@name='BuildConfig']/constructor[@name='BuildConfig' and count(parameter)=0]"
		[global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
		public unsafe BuildConfig ()
			: base (
				global::System.IntPtr.Zero,
				global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "()V";
			
			// Returns early when the base constructor already left a handle, so no second Java
			// object is created.
			if (Handle != global::System.IntPtr.Zero)
				return;
			
			try {
				if (GetType () != typeof (BuildConfig)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), __id),
							global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, __id);
					return;
				}

				if (id_ctor == global::System.IntPtr.Zero)
					id_ctor = global::Android.Runtime.JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// StartCreateInstance allocates the Java object and SetHandle takes over its local
				// reference; FinishCreateInstance then runs the constructor on it.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			} finally {
			}
		}
	}
}
