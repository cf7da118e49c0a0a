/*
 * Exposes the Java class com.localytics.android.PushNotificationOptions and its nested Builder to
 * C# through JNI, so managed code can read a set of notification settings and assemble new ones
 * through chained setter calls. Each property or method looks up its JNI method ID on first use,
 * caches it, and then calls into Java. It makes a virtual call when the object is exactly the
 * bound type, and a nonvirtual call against the bound Java class when the object is a managed
 * subclass. The static n_ callbacks and their handler factories carry calls the other way, from
 * Java into managed overrides, turning JNI handles into wrappers and results back into handles.
 * Builder setters each return a Builder wrapper around what the Java setter returns, and Build
 * turns the finished Java object into a PushNotificationOptions wrapper.
 */
using System;
using System.Text;

using Android.Runtime;

namespace LocalyticsXamarin.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']"
	[global::Android.Runtime.Register ("com/localytics/android/PushNotificationOptions", DoNotGenerateAcw=true)]
	public class PushNotificationOptions : global::Java.Lang.Object {
		/// <summary>
		/// Cached class reference for the Java type, zero until the first read of class_ref fills
		/// it; the new modifier hides the base member of the same name so this type keeps its own
		/// cache.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Passes the cache by ref so FindClass can reuse the stored handle after the first lookup;
		/// every method ID lookup in this class goes through this property.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				// The name uses slashes because JNI class names use the internal form rather than
				// dotted Java names.
				return JNIEnv.FindClass ("com/localytics/android/PushNotificationOptions", ref java_class_handle);
			}
		}

		/// <summary>
		/// Java class used as the dispatch boundary: when the managed object is a subclass, calls
		/// go nonvirtually to this class so the Java implementation runs instead of being routed
		/// back into a managed override.
		/// </summary>
		protected override System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Every member below compares this with GetType(); when they are equal the instance is
		/// exactly PushNotificationOptions and an ordinary virtual JNI call is enough.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (PushNotificationOptions); }
		}

		/// <summary>
		/// Used by the runtime to wrap a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference or leaves it with the caller. The class
		/// declares no other constructor, so instances only come from wrapping existing Java
		/// objects, such as the one Builder.Build returns.
		/// </summary>
		protected PushNotificationOptions (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getAccentColor' and count(parameter)=0]"
		static Delegate cb_getAccentColor;
#pragma warning disable 0169
		/// <summary>
		/// Lazily creates and caches the delegate that the runtime registers for getAccentColor, so
		/// Java can reach a managed subclass that overrides AccentColor; the Register attribute on
		/// the getter names this factory.
		/// </summary>
		static Delegate GetGetAccentColorHandler ()
		{
			if (cb_getAccentColor == null)
				cb_getAccentColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetAccentColor);
			return cb_getAccentColor;
		}

		/// <summary>
		/// Runs when Java invokes getAccentColor on a managed subclass: it looks up the managed
		/// peer of native__this without taking ownership of that reference, which stays with the
		/// JNI caller, and returns the override's int as is.
		/// </summary>
		static int n_GetAccentColor (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AccentColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for getAccentColor, resolved against class_ref on the first read and reused
		/// afterwards.
		/// </summary>
		static IntPtr id_getAccentColor;
		public virtual int AccentColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getAccentColor' and count(parameter)=0]"
			[Register ("getAccentColor", "()I", "GetGetAccentColorHandler")]
			get {
				// The lookup comes before the try so that the cached ID is in place for the
				// exact-type branch.
				if (id_getAccentColor == IntPtr.Zero)
					id_getAccentColor = JNIEnv.GetMethodID (class_ref, "getAccentColor", "()I");
				try {
					// Exact type takes the virtual call through the cached ID. A subclass takes a
					// nonvirtual call on ThresholdClass, whose method ID is looked up on every
					// read instead of being cached, so the Java body runs even when a managed
					// override exists.
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getAccentColor);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getAccentColor", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getCategory' and count(parameter)=0]"
		static Delegate cb_getCategory;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy delegate cache as for getAccentColor, here for getCategory, whose delegate
		/// returns an object handle instead of an int.
		/// </summary>
		static Delegate GetGetCategoryHandler ()
		{
			if (cb_getCategory == null)
				cb_getCategory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCategory);
			return cb_getCategory;
		}

		/// <summary>
		/// Turns the managed Category into a new Java string local reference, which the JNI caller
		/// then owns.
		/// </summary>
		static IntPtr n_GetCategory (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.Category);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getCategory, resolved once against class_ref.
		/// </summary>
		static IntPtr id_getCategory;
		/// <summary>
		/// Reads the category as a managed string; the descriptor ()Ljava/lang/String; declares a
		/// Java String result.
		/// </summary>
		public virtual string Category {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getCategory' and count(parameter)=0]"
			[Register ("getCategory", "()Ljava/lang/String;", "GetGetCategoryHandler")]
			get {
				if (id_getCategory == IntPtr.Zero)
					id_getCategory = JNIEnv.GetMethodID (class_ref, "getCategory", "()Ljava/lang/String;");
				try {
					// GetString receives the local reference from the call with TransferLocalRef,
					// so it copies the characters and releases that reference; no Java reference
					// outlives the read.
					if (GetType () == ThresholdType)
						return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCategory), JniHandleOwnership.TransferLocalRef);
					else
						return JNIEnv.GetString (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getCategory", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLargeIcon' and count(parameter)=0]"
		static Delegate cb_getLargeIcon;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getLargeIcon, cached in cb_getLargeIcon after the first call.
		/// </summary>
		static Delegate GetGetLargeIconHandler ()
		{
			if (cb_getLargeIcon == null)
				cb_getLargeIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLargeIcon);
			return cb_getLargeIcon;
		}

		/// <summary>
		/// Converts the Bitmap returned by the managed override into a local JNI handle that the
		/// Java caller receives.
		/// </summary>
		static IntPtr n_GetLargeIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LargeIcon);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getLargeIcon.
		/// </summary>
		static IntPtr id_getLargeIcon;
		/// <summary>
		/// Large icon as a Bitmap wrapper around the Java object; the descriptor names
		/// android.graphics.Bitmap as the return type.
		/// </summary>
		public virtual global::Android.Graphics.Bitmap LargeIcon {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLargeIcon' and count(parameter)=0]"
			[Register ("getLargeIcon", "()Landroid/graphics/Bitmap;", "GetGetLargeIconHandler")]
			get {
				if (id_getLargeIcon == IntPtr.Zero)
					id_getLargeIcon = JNIEnv.GetMethodID (class_ref, "getLargeIcon", "()Landroid/graphics/Bitmap;");
				try {
					// GetObject wraps the returned handle as a Bitmap and, with TransferLocalRef,
					// takes ownership of that local reference.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallObjectMethod  (Handle, id_getLargeIcon), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLargeIcon", "()Landroid/graphics/Bitmap;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLaunchIntent' and count(parameter)=0]"
		static Delegate cb_getLaunchIntent;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getLaunchIntent, built once and then reused.
		/// </summary>
		static Delegate GetGetLaunchIntentHandler ()
		{
			if (cb_getLaunchIntent == null)
				cb_getLaunchIntent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLaunchIntent);
			return cb_getLaunchIntent;
		}

		/// <summary>
		/// Looks up the managed peer, asks it for LaunchIntent and hands Java a local reference to
		/// the resulting Intent.
		/// </summary>
		static IntPtr n_GetLaunchIntent (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.LaunchIntent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getLaunchIntent.
		/// </summary>
		static IntPtr id_getLaunchIntent;
		/// <summary>
		/// Launch Intent held by the Java options object, returned as an Android.Content.Intent
		/// wrapper.
		/// </summary>
		public virtual global::Android.Content.Intent LaunchIntent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLaunchIntent' and count(parameter)=0]"
			[Register ("getLaunchIntent", "()Landroid/content/Intent;", "GetGetLaunchIntentHandler")]
			get {
				if (id_getLaunchIntent == IntPtr.Zero)
					id_getLaunchIntent = JNIEnv.GetMethodID (class_ref, "getLaunchIntent", "()Landroid/content/Intent;");
				try {
					// As with the other object getters, the returned local reference is
					// transferred to the wrapper GetObject produces.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (JNIEnv.CallObjectMethod  (Handle, id_getLaunchIntent), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLaunchIntent", "()Landroid/content/Intent;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightColor' and count(parameter)=0]"
		static Delegate cb_getLedLightColor;
#pragma warning disable 0169
		static Delegate GetGetLedLightColorHandler ()
		{
			if (cb_getLedLightColor == null)
				cb_getLedLightColor = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLedLightColor);
			return cb_getLedLightColor;
		}

		/// <summary>
		/// Returns the managed override's int directly, since ints cross JNI without conversion.
		/// </summary>
		static int n_GetLedLightColor (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LedLightColor;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getLedLightColor.
		/// </summary>
		static IntPtr id_getLedLightColor;
		/// <summary>
		/// Reads the LED color int from the Java object through the same virtual or nonvirtual
		/// choice as AccentColor.
		/// </summary>
		public virtual int LedLightColor {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightColor' and count(parameter)=0]"
			[Register ("getLedLightColor", "()I", "GetGetLedLightColorHandler")]
			get {
				if (id_getLedLightColor == IntPtr.Zero)
					id_getLedLightColor = JNIEnv.GetMethodID (class_ref, "getLedLightColor", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getLedLightColor);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLedLightColor", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightOffMillis' and count(parameter)=0]"
		static Delegate cb_getLedLightOffMillis;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getLedLightOffMillis, cached after first use.
		/// </summary>
		static Delegate GetGetLedLightOffMillisHandler ()
		{
			if (cb_getLedLightOffMillis == null)
				cb_getLedLightOffMillis = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLedLightOffMillis);
			return cb_getLedLightOffMillis;
		}

		/// <summary>
		/// Passes the managed override's int result straight back to Java.
		/// </summary>
		static int n_GetLedLightOffMillis (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LedLightOffMillis;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getLedLightOffMillis.
		/// </summary>
		static IntPtr id_getLedLightOffMillis;
		/// <summary>
		/// Reads the int that the Java getLedLightOffMillis returns.
		/// </summary>
		public virtual int LedLightOffMillis {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightOffMillis' and count(parameter)=0]"
			[Register ("getLedLightOffMillis", "()I", "GetGetLedLightOffMillisHandler")]
			get {
				if (id_getLedLightOffMillis == IntPtr.Zero)
					id_getLedLightOffMillis = JNIEnv.GetMethodID (class_ref, "getLedLightOffMillis", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getLedLightOffMillis);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLedLightOffMillis", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightOnMillis' and count(parameter)=0]"
		static Delegate cb_getLedLightOnMillis;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getLedLightOnMillis, cached after first use.
		/// </summary>
		static Delegate GetGetLedLightOnMillisHandler ()
		{
			if (cb_getLedLightOnMillis == null)
				cb_getLedLightOnMillis = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetLedLightOnMillis);
			return cb_getLedLightOnMillis;
		}

		/// <summary>
		/// Passes the managed override's int result straight back to Java.
		/// </summary>
		static int n_GetLedLightOnMillis (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.LedLightOnMillis;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getLedLightOnMillis.
		/// </summary>
		static IntPtr id_getLedLightOnMillis;
		/// <summary>
		/// Reads the int that the Java getLedLightOnMillis returns.
		/// </summary>
		public virtual int LedLightOnMillis {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getLedLightOnMillis' and count(parameter)=0]"
			[Register ("getLedLightOnMillis", "()I", "GetGetLedLightOnMillisHandler")]
			get {
				if (id_getLedLightOnMillis == IntPtr.Zero)
					id_getLedLightOnMillis = JNIEnv.GetMethodID (class_ref, "getLedLightOnMillis", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getLedLightOnMillis);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getLedLightOnMillis", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getOnlyAlertOnce' and count(parameter)=0]"
		static Delegate cb_getOnlyAlertOnce;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getOnlyAlertOnce; its delegate returns bool to match the ()Z
		/// descriptor, where Z is the JNI code for boolean.
		/// </summary>
		static Delegate GetGetOnlyAlertOnceHandler ()
		{
			if (cb_getOnlyAlertOnce == null)
				cb_getOnlyAlertOnce = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_GetOnlyAlertOnce);
			return cb_getOnlyAlertOnce;
		}

		/// <summary>
		/// Returns the managed override's bool to Java as the boolean result.
		/// </summary>
		static bool n_GetOnlyAlertOnce (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.OnlyAlertOnce;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getOnlyAlertOnce.
		/// </summary>
		static IntPtr id_getOnlyAlertOnce;
		/// <summary>
		/// Reads the boolean flag through CallBooleanMethod, or CallNonvirtualBooleanMethod for
		/// subclasses.
		/// </summary>
		public virtual bool OnlyAlertOnce {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getOnlyAlertOnce' and count(parameter)=0]"
			[Register ("getOnlyAlertOnce", "()Z", "GetGetOnlyAlertOnceHandler")]
			get {
				if (id_getOnlyAlertOnce == IntPtr.Zero)
					id_getOnlyAlertOnce = JNIEnv.GetMethodID (class_ref, "getOnlyAlertOnce", "()Z");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallBooleanMethod  (Handle, id_getOnlyAlertOnce);
					else
						return JNIEnv.CallNonvirtualBooleanMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getOnlyAlertOnce", "()Z"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getPriority' and count(parameter)=0]"
		static Delegate cb_getPriority;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getPriority, cached after first use.
		/// </summary>
		static Delegate GetGetPriorityHandler ()
		{
			if (cb_getPriority == null)
				cb_getPriority = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetPriority);
			return cb_getPriority;
		}

		/// <summary>
		/// Returns the managed Priority int to the Java caller unchanged.
		/// </summary>
		static int n_GetPriority (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Priority;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getPriority.
		/// </summary>
		static IntPtr id_getPriority;
		/// <summary>
		/// Reads the int priority from the Java object.
		/// </summary>
		public virtual int Priority {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getPriority' and count(parameter)=0]"
			[Register ("getPriority", "()I", "GetGetPriorityHandler")]
			get {
				if (id_getPriority == IntPtr.Zero)
					id_getPriority = JNIEnv.GetMethodID (class_ref, "getPriority", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getPriority);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getPriority", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getSmallIcon' and count(parameter)=0]"
		static Delegate cb_getSmallIcon;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getSmallIcon, whose Java return type is a plain int.
		/// </summary>
		static Delegate GetGetSmallIconHandler ()
		{
			if (cb_getSmallIcon == null)
				cb_getSmallIcon = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetSmallIcon);
			return cb_getSmallIcon;
		}

		/// <summary>
		/// Returns the managed SmallIcon int to the Java caller unchanged.
		/// </summary>
		static int n_GetSmallIcon (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.SmallIcon;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getSmallIcon.
		/// </summary>
		static IntPtr id_getSmallIcon;
		/// <summary>
		/// Reads the SmallIcon int from the Java object; no conversion takes place because the
		/// value is a primitive.
		/// </summary>
		public virtual int SmallIcon {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getSmallIcon' and count(parameter)=0]"
			[Register ("getSmallIcon", "()I", "GetGetSmallIconHandler")]
			get {
				if (id_getSmallIcon == IntPtr.Zero)
					id_getSmallIcon = JNIEnv.GetMethodID (class_ref, "getSmallIcon", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getSmallIcon);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSmallIcon", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getSoundUri' and count(parameter)=0]"
		static Delegate cb_getSoundUri;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getSoundUri, cached after first use.
		/// </summary>
		static Delegate GetGetSoundUriHandler ()
		{
			if (cb_getSoundUri == null)
				cb_getSoundUri = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetSoundUri);
			return cb_getSoundUri;
		}

		/// <summary>
		/// Hands Java a local reference to the Uri that the managed override returns.
		/// </summary>
		static IntPtr n_GetSoundUri (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SoundUri);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getSoundUri.
		/// </summary>
		static IntPtr id_getSoundUri;
		/// <summary>
		/// Sound Uri held by the Java object, wrapped as Android.Net.Uri.
		/// </summary>
		public virtual global::Android.Net.Uri SoundUri {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getSoundUri' and count(parameter)=0]"
			[Register ("getSoundUri", "()Landroid/net/Uri;", "GetGetSoundUriHandler")]
			get {
				if (id_getSoundUri == IntPtr.Zero)
					id_getSoundUri = JNIEnv.GetMethodID (class_ref, "getSoundUri", "()Landroid/net/Uri;");
				try {
					// The local reference from the call is transferred to the Uri wrapper built by
					// GetObject.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallObjectMethod  (Handle, id_getSoundUri), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getSoundUri", "()Landroid/net/Uri;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getTitle' and count(parameter)=0]"
		static Delegate cb_getTitle;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getTitle; the Java method returns a CharSequence, so the delegate
		/// returns an object handle.
		/// </summary>
		static Delegate GetGetTitleHandler ()
		{
			if (cb_getTitle == null)
				cb_getTitle = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTitle);
			return cb_getTitle;
		}

		/// <summary>
		/// Java's getTitle maps to TitleFormatted on the managed side, so a managed override of
		/// TitleFormatted is what Java reaches here.
		/// </summary>
		static IntPtr n_GetTitle (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// CharSequence.ToLocalJniHandle creates a Java-side reference for the managed
			// ICharSequence so it can be returned across JNI.
			return global::Android.Runtime.CharSequence.ToLocalJniHandle (__this.TitleFormatted);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getTitle, shared by TitleFormatted and, through it, by Title.
		/// </summary>
		static IntPtr id_getTitle;
		/// <summary>
		/// Title as a Java CharSequence wrapper, kept as ICharSequence rather than being flattened
		/// to a string.
		/// </summary>
		public virtual global::Java.Lang.ICharSequence TitleFormatted {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getTitle' and count(parameter)=0]"
			[Register ("getTitle", "()Ljava/lang/CharSequence;", "GetGetTitleHandler")]
			get {
				if (id_getTitle == IntPtr.Zero)
					id_getTitle = JNIEnv.GetMethodID (class_ref, "getTitle", "()Ljava/lang/CharSequence;");
				try {
					// GetObject wraps the returned reference as an ICharSequence and takes
					// ownership of the local reference.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallObjectMethod  (Handle, id_getTitle), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getTitle", "()Ljava/lang/CharSequence;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}
		}

		/// <summary>
		/// Convenience string view of TitleFormatted, with no JNI registration of its own; a null
		/// Java title gives null.
		/// </summary>
		public string Title {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getTitle' and count(parameter)=0]"
			get {
				// TitleFormatted is read twice in the non-null case, so each read of Title makes
				// two JNI calls and builds two wrappers before ToString copies the text.
				return TitleFormatted == null ? null : TitleFormatted.ToString ();
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getVisibility' and count(parameter)=0]"
		static Delegate cb_getVisibility;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getVisibility, cached after first use.
		/// </summary>
		static Delegate GetGetVisibilityHandler ()
		{
			if (cb_getVisibility == null)
				cb_getVisibility = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetVisibility);
			return cb_getVisibility;
		}

		/// <summary>
		/// Returns the managed Visibility int to the Java caller unchanged.
		/// </summary>
		static int n_GetVisibility (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Visibility;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getVisibility.
		/// </summary>
		static IntPtr id_getVisibility;
		/// <summary>
		/// Reads the visibility int from the Java object.
		/// </summary>
		public virtual int Visibility {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getVisibility' and count(parameter)=0]"
			[Register ("getVisibility", "()I", "GetGetVisibilityHandler")]
			get {
				if (id_getVisibility == IntPtr.Zero)
					id_getVisibility = JNIEnv.GetMethodID (class_ref, "getVisibility", "()I");
				try {
					if (GetType () == ThresholdType)
						return JNIEnv.CallIntMethod  (Handle, id_getVisibility);
					else
						return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVisibility", "()I"));
				} finally {
				}
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getVibrationPattern' and count(parameter)=0]"
		static Delegate cb_getVibrationPattern;
#pragma warning disable 0169
		/// <summary>
		/// Delegate factory for getVibrationPattern; the delegate returns a handle because a Java
		/// long array is an object.
		/// </summary>
		static Delegate GetGetVibrationPatternHandler ()
		{
			if (cb_getVibrationPattern == null)
				cb_getVibrationPattern = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetVibrationPattern);
			return cb_getVibrationPattern;
		}

		/// <summary>
		/// NewArray copies the managed long[] from the override into a new Java long array and
		/// returns its local reference to the caller.
		/// </summary>
		static IntPtr n_GetVibrationPattern (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.PushNotificationOptions __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.GetVibrationPattern ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID for getVibrationPattern, whose descriptor ()[J means a long array
		/// result.
		/// </summary>
		static IntPtr id_getVibrationPattern;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions']/method[@name='getVibrationPattern' and count(parameter)=0]"
		[Register ("getVibrationPattern", "()[J", "GetGetVibrationPatternHandler")]
		public virtual long[] GetVibrationPattern ()
		{
			// Exposed as a method rather than a property because it returns an array; the ID is
			// still resolved lazily like the getters above.
			if (id_getVibrationPattern == IntPtr.Zero)
				id_getVibrationPattern = JNIEnv.GetMethodID (class_ref, "getVibrationPattern", "()[J");
			try {

				// GetArray with typeof(long) copies the Java array into a new managed array and
				// releases the transferred local reference; the untyped result is then cast to
				// long[]. Changing the returned array does not change the Java object.
				if (GetType () == ThresholdType)
					return (long[]) JNIEnv.GetArray (JNIEnv.CallObjectMethod  (Handle, id_getVibrationPattern), JniHandleOwnership.TransferLocalRef, typeof (long));
				else
					return (long[]) JNIEnv.GetArray (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getVibrationPattern", "()[J")), JniHandleOwnership.TransferLocalRef, typeof (long));
			} finally {
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions$Builder']"
		[global::Android.Runtime.Register ("com/localytics/android/PushNotificationOptions$Builder", DoNotGenerateAcw=true)]
		public class Builder : global::Java.Lang.Object {
			/// <summary>
			/// Separate class cache for the nested Java type; the $ in its name is how JNI names a
			/// nested class.
			/// </summary>
			internal static new IntPtr java_class_handle;
			/// <summary>
			/// Resolves the Builder's Java class through FindClass and the cache above; all Builder
			/// method IDs are looked up against this class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/localytics/android/PushNotificationOptions$Builder", ref java_class_handle);
				}
			}

			/// <summary>
			/// Dispatch boundary for Builder calls, with the same role as ThresholdClass in the
			/// outer class.
			/// </summary>
			protected override System.IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Compared with GetType() so that only the exact Builder type takes the virtual call
			/// path.
			/// </summary>
			protected override global::System.Type ThresholdType {
				get { return typeof (Builder); }
			}

			/// <summary>
			/// Wraps an existing Java Builder, such as one returned by a setter; transfer decides
			/// who owns the incoming reference.
			/// </summary>
			protected Builder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Cached ID of the Java no-argument constructor, used only when the exact Builder type
			/// is constructed.
			/// </summary>
			static IntPtr id_ctor;
			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions$Builder']/constructor[@name='PushNotificationOptions.Builder' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public Builder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The base constructor was given IntPtr.Zero, so a nonzero Handle here means a
				// Java instance is already attached and no second one is created.
				if (Handle != IntPtr.Zero)
					return;

				// Creation happens in two steps so that the wrapper is bound to its Java object
				// before the Java constructor body runs.
				try {
					// A managed subclass needs its own Java counterpart, so the instance is
					// created from the subclass type with the ()V signature instead of from the
					// Builder class.
					if (GetType () != typeof (Builder)) {
						// StartCreateInstance allocates the Java object and SetHandle binds it to
						// this wrapper, taking over the local reference, before
						// FinishCreateInstance runs the constructor; a callback from that
						// constructor can then find the managed peer.
						SetHandle (
								JNIEnv.StartCreateInstance (GetType (), "()V"),
								JniHandleOwnership.TransferLocalRef);
						JNIEnv.FinishCreateInstance (Handle, "()V");
						// Returning here keeps the subclass path from also running the exact-type
						// creation below.
						return;
					}

					// The exact-type path looks up <init> with descriptor ()V once and caches it
					// in id_ctor.
					if (id_ctor == IntPtr.Zero)
						id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
					// Same two-step order as the subclass path: allocate and bind first, then run
					// the Java constructor with the cached ID.
					SetHandle (
							JNIEnv.StartCreateInstance (class_ref, id_ctor),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='build' and count(parameter)=0]"
			static Delegate cb_build;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for build, cached in cb_build after the first call.
			/// </summary>
			static Delegate GetBuildHandler ()
			{
				if (cb_build == null)
					cb_build = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Build);
				return cb_build;
			}

			/// <summary>
			/// Runs when Java calls build on a managed subclass; returns a local reference to the
			/// PushNotificationOptions that the managed Build produces.
			/// </summary>
			static IntPtr n_Build (IntPtr jnienv, IntPtr native__this)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Build ());
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for build, whose descriptor returns
			/// com.localytics.android.PushNotificationOptions.
			/// </summary>
			static IntPtr id_build;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='build' and count(parameter)=0]"
			[Register ("build", "()Lcom/localytics/android/PushNotificationOptions;", "GetBuildHandler")]
			public virtual global::LocalyticsXamarin.Android.PushNotificationOptions Build ()
			{
				// Build finishes the chain: it asks the Java builder for its options object and
				// wraps the result.
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/localytics/android/PushNotificationOptions;");
				try {
					// The returned local reference goes to a new PushNotificationOptions wrapper
					// through GetObject, and the wrapper takes ownership of it.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (JNIEnv.CallObjectMethod  (Handle, id_build), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "build", "()Lcom/localytics/android/PushNotificationOptions;")), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setAccentColor' and count(parameter)=1 and parameter[1][@type='int']]"
			static Delegate cb_setAccentColor_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setAccentColor(int), keyed by the _I suffix that marks the
			/// single int parameter.
			/// </summary>
			static Delegate GetSetAccentColor_IHandler ()
			{
				if (cb_setAccentColor_I == null)
					cb_setAccentColor_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetAccentColor_I);
				return cb_setAccentColor_I;
			}

			/// <summary>
			/// Passes the int from Java to the managed override and returns a local reference to
			/// the Builder it gives back.
			/// </summary>
			static IntPtr n_SetAccentColor_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetAccentColor (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setAccentColor with descriptor (I) followed by the Builder
			/// return type.
			/// </summary>
			static IntPtr id_setAccentColor_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setAccentColor' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setAccentColor", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetAccentColor_IHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetAccentColor (int p0)
			{
				// Sets the accent color on the Java builder and returns a wrapper for the builder
				// Java hands back, so calls can be chained before Build.
				if (id_setAccentColor_I == IntPtr.Zero)
					id_setAccentColor_I = JNIEnv.GetMethodID (class_ref, "setAccentColor", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					// The argument array lives on the stack for the duration of the call, which is
					// why the method is marked unsafe; one slot holds the single int.
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					// Same dispatch rule as the getters, with __args passed along as the JNI
					// argument list.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setAccentColor_I, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setAccentColor", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setCategory' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			static Delegate cb_setCategory_Ljava_lang_String_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setCategory(String); the suffix spells out the JNI parameter
			/// type.
			/// </summary>
			static Delegate GetSetCategory_Ljava_lang_String_Handler ()
			{
				if (cb_setCategory_Ljava_lang_String_ == null)
					cb_setCategory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetCategory_Ljava_lang_String_);
				return cb_setCategory_Ljava_lang_String_;
			}

			/// <summary>
			/// Converts the incoming Java string to a managed string, calls the managed override
			/// and returns its Builder as a local reference.
			/// </summary>
			static IntPtr n_SetCategory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// DoNotTransfer leaves the argument reference with the Java caller; GetString only
				// copies its characters.
				string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetCategory (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setCategory with a Java String parameter.
			/// </summary>
			static IntPtr id_setCategory_Ljava_lang_String_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setCategory' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("setCategory", "(Ljava/lang/String;)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetCategory_Ljava_lang_String_Handler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetCategory (string p0)
			{
				// Sets the category and returns the builder wrapper; unlike the primitive setters
				// it has to create and release a Java string.
				if (id_setCategory_Ljava_lang_String_ == IntPtr.Zero)
					id_setCategory_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCategory", "(Ljava/lang/String;)Lcom/localytics/android/PushNotificationOptions$Builder;");
				// NewString creates a local reference to a Java copy of p0 before the try, so the
				// finally block always has a handle to delete.
				IntPtr native_p0 = JNIEnv.NewString (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// The result is held in __ret so the call completes before finally deletes the
					// argument reference.
					global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __ret;
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setCategory_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setCategory", "(Ljava/lang/String;)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// Deleting the local reference in finally releases the Java string even if the
					// call throws; the Java side keeps its own reference if it stored the value.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLargeIcon' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
			static Delegate cb_setLargeIcon_Landroid_graphics_Bitmap_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setLargeIcon(Bitmap), cached after the first call.
			/// </summary>
			static Delegate GetSetLargeIcon_Landroid_graphics_Bitmap_Handler ()
			{
				if (cb_setLargeIcon_Landroid_graphics_Bitmap_ == null)
					cb_setLargeIcon_Landroid_graphics_Bitmap_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLargeIcon_Landroid_graphics_Bitmap_);
				return cb_setLargeIcon_Landroid_graphics_Bitmap_;
			}

			/// <summary>
			/// Wraps the incoming Bitmap handle, passes it to the managed override and returns that
			/// override's Builder as a local reference.
			/// </summary>
			static IntPtr n_SetLargeIcon_Landroid_graphics_Bitmap_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetObject with DoNotTransfer wraps the Java Bitmap without taking ownership of
				// the caller's reference.
				global::Android.Graphics.Bitmap p0 = global::Java.Lang.Object.GetObject<global::Android.Graphics.Bitmap> (native_p0, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetLargeIcon (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setLargeIcon with a Bitmap parameter.
			/// </summary>
			static IntPtr id_setLargeIcon_Landroid_graphics_Bitmap_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLargeIcon' and count(parameter)=1 and parameter[1][@type='android.graphics.Bitmap']]"
			[Register ("setLargeIcon", "(Landroid/graphics/Bitmap;)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetLargeIcon_Landroid_graphics_Bitmap_Handler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetLargeIcon (global::Android.Graphics.Bitmap p0)
			{
				// Sets the large icon Bitmap on the Java builder and returns the builder wrapper.
				if (id_setLargeIcon_Landroid_graphics_Bitmap_ == IntPtr.Zero)
					id_setLargeIcon_Landroid_graphics_Bitmap_ = JNIEnv.GetMethodID (class_ref, "setLargeIcon", "(Landroid/graphics/Bitmap;)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// JValue takes the Bitmap's existing handle, so no new local reference is
					// created and the finally block has nothing to delete.
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLargeIcon_Landroid_graphics_Bitmap_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLargeIcon", "(Landroid/graphics/Bitmap;)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLaunchIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
			static Delegate cb_setLaunchIntent_Landroid_content_Intent_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setLaunchIntent(Intent), cached after the first call.
			/// </summary>
			static Delegate GetSetLaunchIntent_Landroid_content_Intent_Handler ()
			{
				if (cb_setLaunchIntent_Landroid_content_Intent_ == null)
					cb_setLaunchIntent_Landroid_content_Intent_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetLaunchIntent_Landroid_content_Intent_);
				return cb_setLaunchIntent_Landroid_content_Intent_;
			}

			/// <summary>
			/// Wraps the incoming Intent handle, calls the managed override and returns the
			/// resulting Builder as a local reference.
			/// </summary>
			static IntPtr n_SetLaunchIntent_Landroid_content_Intent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The Intent reference stays owned by the Java caller because of DoNotTransfer.
				global::Android.Content.Intent p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Intent> (native_p0, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetLaunchIntent (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setLaunchIntent with an Intent parameter.
			/// </summary>
			static IntPtr id_setLaunchIntent_Landroid_content_Intent_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLaunchIntent' and count(parameter)=1 and parameter[1][@type='android.content.Intent']]"
			[Register ("setLaunchIntent", "(Landroid/content/Intent;)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetLaunchIntent_Landroid_content_Intent_Handler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetLaunchIntent (global::Android.Content.Intent p0)
			{
				// Sets the launch Intent on the Java builder and returns the builder wrapper.
				if (id_setLaunchIntent_Landroid_content_Intent_ == IntPtr.Zero)
					id_setLaunchIntent_Landroid_content_Intent_ = JNIEnv.GetMethodID (class_ref, "setLaunchIntent", "(Landroid/content/Intent;)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// As with setLargeIcon, the Intent's own handle is passed, so no cleanup is
					// needed afterwards.
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLaunchIntent_Landroid_content_Intent_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLaunchIntent", "(Landroid/content/Intent;)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLedLight' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
			static Delegate cb_setLedLight_III;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for the three-int setLedLight; the _III suffix matches the (III)
			/// descriptor.
			/// </summary>
			static Delegate GetSetLedLight_IIIHandler ()
			{
				if (cb_setLedLight_III == null)
					cb_setLedLight_III = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, int, int, IntPtr>) n_SetLedLight_III);
				return cb_setLedLight_III;
			}

			/// <summary>
			/// Forwards all three ints in their Java order to the managed override.
			/// </summary>
			static IntPtr n_SetLedLight_III (IntPtr jnienv, IntPtr native__this, int p0, int p1, int p2)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetLedLight (p0, p1, p2));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setLedLight(int, int, int).
			/// </summary>
			static IntPtr id_setLedLight_III;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setLedLight' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
			[Register ("setLedLight", "(III)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetLedLight_IIIHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetLedLight (int p0, int p1, int p2)
			{
				// Sets three LED-related ints in one call and returns the builder wrapper;
				// argument order must stay p0, p1, p2 to match the Java parameters.
				if (id_setLedLight_III == IntPtr.Zero)
					id_setLedLight_III = JNIEnv.GetMethodID (class_ref, "setLedLight", "(III)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					// Three stack slots, one per int parameter.
					JValue* __args = stackalloc JValue [3];
					// Slot positions follow parameter positions: p0 goes in slot 0, p1 in slot 1
					// and p2 in slot 2; swapping them would hand Java the values in the wrong
					// order.
					__args [0] = new JValue (p0);
					__args [1] = new JValue (p1);
					__args [2] = new JValue (p2);
					// The filled three-slot array is passed unchanged to whichever call form the
					// dispatch rule picks.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setLedLight_III, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setLedLight", "(III)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setOnlyAlertOnce' and count(parameter)=1 and parameter[1][@type='boolean']]"
			static Delegate cb_setOnlyAlertOnce_Z;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setOnlyAlertOnce(boolean); Z in the suffix is the JNI code for
			/// boolean.
			/// </summary>
			static Delegate GetSetOnlyAlertOnce_ZHandler ()
			{
				if (cb_setOnlyAlertOnce_Z == null)
					cb_setOnlyAlertOnce_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_SetOnlyAlertOnce_Z);
				return cb_setOnlyAlertOnce_Z;
			}

			/// <summary>
			/// Passes the Java boolean to the managed override as a bool and returns its Builder as
			/// a local reference.
			/// </summary>
			static IntPtr n_SetOnlyAlertOnce_Z (IntPtr jnienv, IntPtr native__this, bool p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetOnlyAlertOnce (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setOnlyAlertOnce.
			/// </summary>
			static IntPtr id_setOnlyAlertOnce_Z;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setOnlyAlertOnce' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("setOnlyAlertOnce", "(Z)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetOnlyAlertOnce_ZHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetOnlyAlertOnce (bool p0)
			{
				// Sets the only-alert-once flag on the Java builder and returns the builder
				// wrapper.
				if (id_setOnlyAlertOnce_Z == IntPtr.Zero)
					id_setOnlyAlertOnce_Z = JNIEnv.GetMethodID (class_ref, "setOnlyAlertOnce", "(Z)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// JValue has a bool overload, so the flag is packed as a JNI boolean.
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setOnlyAlertOnce_Z, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setOnlyAlertOnce", "(Z)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setPriority' and count(parameter)=1 and parameter[1][@type='int']]"
			static Delegate cb_setPriority_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setPriority(int), cached after the first call.
			/// </summary>
			static Delegate GetSetPriority_IHandler ()
			{
				if (cb_setPriority_I == null)
					cb_setPriority_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetPriority_I);
				return cb_setPriority_I;
			}

			/// <summary>
			/// Forwards the int to the managed override and returns its Builder as a local
			/// reference.
			/// </summary>
			static IntPtr n_SetPriority_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetPriority (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setPriority.
			/// </summary>
			static IntPtr id_setPriority_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setPriority' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setPriority", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetPriority_IHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetPriority (int p0)
			{
				// Sets the priority int on the Java builder and returns the builder wrapper, using
				// the same single-slot argument pattern as SetAccentColor.
				if (id_setPriority_I == IntPtr.Zero)
					id_setPriority_I = JNIEnv.GetMethodID (class_ref, "setPriority", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setPriority_I, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setPriority", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setSmallIcon' and count(parameter)=1 and parameter[1][@type='int']]"
			static Delegate cb_setSmallIcon_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setSmallIcon(int), cached after the first call.
			/// </summary>
			static Delegate GetSetSmallIcon_IHandler ()
			{
				if (cb_setSmallIcon_I == null)
					cb_setSmallIcon_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetSmallIcon_I);
				return cb_setSmallIcon_I;
			}

			/// <summary>
			/// Forwards the int to the managed override and returns its Builder as a local
			/// reference.
			/// </summary>
			static IntPtr n_SetSmallIcon_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetSmallIcon (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setSmallIcon.
			/// </summary>
			static IntPtr id_setSmallIcon_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setSmallIcon' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setSmallIcon", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetSmallIcon_IHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetSmallIcon (int p0)
			{
				// Sets the small icon int on the Java builder and returns the builder wrapper.
				if (id_setSmallIcon_I == IntPtr.Zero)
					id_setSmallIcon_I = JNIEnv.GetMethodID (class_ref, "setSmallIcon", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setSmallIcon_I, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSmallIcon", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setSound' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
			static Delegate cb_setSound_Landroid_net_Uri_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setSound(Uri); the Java method is setSound while the matching
			/// getter is getSoundUri.
			/// </summary>
			static Delegate GetSetSound_Landroid_net_Uri_Handler ()
			{
				if (cb_setSound_Landroid_net_Uri_ == null)
					cb_setSound_Landroid_net_Uri_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetSound_Landroid_net_Uri_);
				return cb_setSound_Landroid_net_Uri_;
			}

			/// <summary>
			/// Wraps the incoming Uri handle, calls the managed SetSound and returns its Builder as
			/// a local reference.
			/// </summary>
			static IntPtr n_SetSound_Landroid_net_Uri_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// DoNotTransfer leaves ownership of the Uri reference with the Java caller.
				global::Android.Net.Uri p0 = global::Java.Lang.Object.GetObject<global::Android.Net.Uri> (native_p0, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetSound (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setSound with a Uri parameter.
			/// </summary>
			static IntPtr id_setSound_Landroid_net_Uri_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setSound' and count(parameter)=1 and parameter[1][@type='android.net.Uri']]"
			[Register ("setSound", "(Landroid/net/Uri;)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetSound_Landroid_net_Uri_Handler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetSound (global::Android.Net.Uri p0)
			{
				// Sets the sound Uri on the Java builder and returns the builder wrapper.
				if (id_setSound_Landroid_net_Uri_ == IntPtr.Zero)
					id_setSound_Landroid_net_Uri_ = JNIEnv.GetMethodID (class_ref, "setSound", "(Landroid/net/Uri;)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					// The Uri's own handle is passed, so nothing has to be released afterwards.
					__args [0] = new JValue (p0);
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setSound_Landroid_net_Uri_, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setSound", "(Landroid/net/Uri;)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setTitle' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
			static Delegate cb_setTitle_Ljava_lang_CharSequence_;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setTitle(CharSequence), cached after the first call.
			/// </summary>
			static Delegate GetSetTitle_Ljava_lang_CharSequence_Handler ()
			{
				if (cb_setTitle_Ljava_lang_CharSequence_ == null)
					cb_setTitle_Ljava_lang_CharSequence_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetTitle_Ljava_lang_CharSequence_);
				return cb_setTitle_Ljava_lang_CharSequence_;
			}

			/// <summary>
			/// Wraps the incoming CharSequence as ICharSequence, calls the managed override and
			/// returns its Builder as a local reference.
			/// </summary>
			static IntPtr n_SetTitle_Ljava_lang_CharSequence_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// The CharSequence reference stays with the Java caller because of DoNotTransfer.
				global::Java.Lang.ICharSequence p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.ICharSequence> (native_p0, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetTitle (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setTitle with a CharSequence parameter; both SetTitle overloads
			/// end up using it.
			/// </summary>
			static IntPtr id_setTitle_Ljava_lang_CharSequence_;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setTitle' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
			[Register ("setTitle", "(Ljava/lang/CharSequence;)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetTitle_Ljava_lang_CharSequence_Handler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetTitle (global::Java.Lang.ICharSequence p0)
			{
				// Sets the title from any ICharSequence and returns the builder wrapper.
				if (id_setTitle_Ljava_lang_CharSequence_ == IntPtr.Zero)
					id_setTitle_Ljava_lang_CharSequence_ = JNIEnv.GetMethodID (class_ref, "setTitle", "(Ljava/lang/CharSequence;)Lcom/localytics/android/PushNotificationOptions$Builder;");
				// CharSequence.ToLocalJniHandle makes a new local reference for p0, which unlike a
				// plain Java object handle must be deleted afterwards.
				IntPtr native_p0 = CharSequence.ToLocalJniHandle (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					// The result is held in __ret so that the argument reference is released only
					// after the call has returned.
					global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __ret;
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setTitle_Ljava_lang_CharSequence_, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setTitle", "(Ljava/lang/CharSequence;)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
					return __ret;
				} finally {
					// Releases the local reference made for the title in every case, including
					// when the JNI call throws.
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setTitle' and count(parameter)=1 and parameter[1][@type='java.lang.CharSequence']]"
			public global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetTitle (string p0)
			{
				// String overload of SetTitle: wraps a non-null string in a Java String so it can
				// travel as a CharSequence, and keeps null as null.
				global::Java.Lang.String jls_p0 = p0 == null ? null : new global::Java.Lang.String (p0);
				// The cast selects the ICharSequence overload and avoids calling this string
				// overload again.
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __result = SetTitle ((global::Java.Lang.ICharSequence) jls_p0);
				// Disposes the temporary Java String after the call; the Java builder keeps its
				// own reference if it stored the title.
				if (jls_p0 != null) jls_p0.Dispose ();
				return __result;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setVibrationPattern' and count(parameter)=1 and parameter[1][@type='long[]']]"
			static Delegate cb_setVibrationPattern_arrayJ;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setVibrationPattern(long[]); arrayJ in the name stands for the
			/// [J descriptor.
			/// </summary>
			static Delegate GetSetVibrationPattern_arrayJHandler ()
			{
				if (cb_setVibrationPattern_arrayJ == null)
					cb_setVibrationPattern_arrayJ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_SetVibrationPattern_arrayJ);
				return cb_setVibrationPattern_arrayJ;
			}

			/// <summary>
			/// Copies the Java array into managed memory, calls the managed override, then writes
			/// the managed contents back so Java sees any changes the override made.
			/// </summary>
			static IntPtr n_SetVibrationPattern_arrayJ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// GetArray copies the Java long array into a new managed long[]; DoNotTransfer
				// leaves the Java array reference with the caller.
				long[] p0 = (long[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (long));
				// The override's result is converted before the copy-back so the returned handle
				// is ready regardless of what the override did to p0.
				IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.SetVibrationPattern (p0));
				// Only a non-null array is copied back; with a null Java argument there is nothing
				// to update.
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
				return __ret;
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setVibrationPattern, descriptor ([J) followed by the Builder
			/// return type.
			/// </summary>
			static IntPtr id_setVibrationPattern_arrayJ;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setVibrationPattern' and count(parameter)=1 and parameter[1][@type='long[]']]"
			[Register ("setVibrationPattern", "([J)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetVibrationPattern_arrayJHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetVibrationPattern (long[] p0)
			{
				// Passes a long[] pattern to the Java builder and returns the builder wrapper; the
				// managed array is copied both ways around the call.
				if (id_setVibrationPattern_arrayJ == IntPtr.Zero)
					id_setVibrationPattern_arrayJ = JNIEnv.GetMethodID (class_ref, "setVibrationPattern", "([J)Lcom/localytics/android/PushNotificationOptions$Builder;");
				// NewArray copies p0 into a new Java long array and returns a local reference to
				// it; this happens before the try so the finally block can use it.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __ret;
					if (GetType () == ThresholdType)
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setVibrationPattern_arrayJ, __args), JniHandleOwnership.TransferLocalRef);
					else
						__ret = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setVibrationPattern", "([J)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
					// The result is stored first so that the finally block can synchronise and
					// release the array before the method returns.
					return __ret;
				} finally {
					// Cleanup only runs for a non-null p0, so the finally block neither copies
					// back nor deletes anything when null was passed.
					if (p0 != null) {
						// Copies the Java array back into p0, so any changes the Java setter made
						// to its argument show up in the caller's array; for example, a 3-element
						// pattern stays 3 elements with updated values.
						JNIEnv.CopyArray (native_p0, p0);
						// Releases the temporary Java array once its contents have been copied
						// back.
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setVisibility' and count(parameter)=1 and parameter[1][@type='int']]"
			static Delegate cb_setVisibility_I;
#pragma warning disable 0169
			/// <summary>
			/// Delegate factory for setVisibility(int), cached after the first call.
			/// </summary>
			static Delegate GetSetVisibility_IHandler ()
			{
				if (cb_setVisibility_I == null)
					cb_setVisibility_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_SetVisibility_I);
				return cb_setVisibility_I;
			}

			/// <summary>
			/// Forwards the int to the managed override and returns its Builder as a local
			/// reference.
			/// </summary>
			static IntPtr n_SetVisibility_I (IntPtr jnienv, IntPtr native__this, int p0)
			{
				global::LocalyticsXamarin.Android.PushNotificationOptions.Builder __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.SetVisibility (p0));
			}
#pragma warning restore 0169

			/// <summary>
			/// Cached method ID for setVisibility.
			/// </summary>
			static IntPtr id_setVisibility_I;
			// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='PushNotificationOptions.Builder']/method[@name='setVisibility' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register ("setVisibility", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;", "GetSetVisibility_IHandler")]
			public virtual unsafe global::LocalyticsXamarin.Android.PushNotificationOptions.Builder SetVisibility (int p0)
			{
				// Sets the visibility int on the Java builder and returns the builder wrapper, the
				// last of the chainable setters before Build.
				if (id_setVisibility_I == IntPtr.Zero)
					id_setVisibility_I = JNIEnv.GetMethodID (class_ref, "setVisibility", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;");
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (p0);
					// Same virtual or nonvirtual choice as every other Builder call, passing the
					// one-slot argument array.
					if (GetType () == ThresholdType)
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallObjectMethod  (Handle, id_setVisibility_I, __args), JniHandleOwnership.TransferLocalRef);
					else
						return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.PushNotificationOptions.Builder> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "setVisibility", "(I)Lcom/localytics/android/PushNotificationOptions$Builder;"), __args), JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
	}
}
