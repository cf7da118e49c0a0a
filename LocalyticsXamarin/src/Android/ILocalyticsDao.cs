/*
 * Lets managed code and Java code call each other through one Java interface, in both directions.
 * The invoker class wraps a raw handle to a Java object. It checks that the object implements the
 * interface and keeps a global reference to the object's class. Each property or method then looks
 * up its Java method ID on first use and turns strings, maps and lists into JNI local references,
 * which it releases after the call. Going the other way, static connector methods build and cache
 * delegates around the n_ methods, which find the managed implementation for the Java `this` and
 * forward the call. Delegate caches are static and shared by all instances, while method-ID caches
 * belong to each instance because they depend on that instance's class_ref.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Net;
using Java.Net;
using Java.Util;
using Java.Util.Concurrent;

namespace LocalyticsXamarin.Android
{
    // Metadata.xml XPath interface reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']"
    [global::Android.Runtime.Register("com/localytics/android/LocalyticsDao", DoNotGenerateAcw=true)]
    public partial interface ILocalyticsDao : global::Java.Lang.IObject {
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getApiKey' and count(parameter)=0]"
		[Register ("getApiKey", "()Ljava/lang/String;", "GetGetApiKeyHandler", ApiSince=23)]
		string ApiKey { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getAppContext' and count(parameter)=0]"
		[Register ("getAppContext", "()Landroid/content/Context;", "GetGetAppContextHandler", ApiSince=23)]
		global::Android.Content.Context AppContext { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCalendar' and count(parameter)=0]"
		[Register ("getCalendar", "()Ljava/util/Calendar;", "GetGetCalendarHandler", ApiSince=23)]
		global::Java.Util.Calendar Calendar { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCurrentTimeMillis' and count(parameter)=0]"
		[Register ("getCurrentTimeMillis", "()J", "GetGetCurrentTimeMillisHandler", ApiSince=23)]
		long CurrentTimeMillis { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCustomerIdInMemory' and count(parameter)=0]"
		[Register ("getCustomerIdInMemory", "()Ljava/lang/String;", "GetGetCustomerIdInMemoryHandler:LocalyticsXamarin.Android.ILocalyticsDaoInvoker, Belnenor.Android.JavaBindings", ApiSince=23)]
		string CustomerIdInMemory { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCustomerIdInitiatedLatch' and count(parameter)=0]"
		[Register ("getCustomerIdInitiatedLatch", "()Ljava/util/concurrent/CountDownLatch;", "GetGetCustomerIdInitiatedLatchHandler", ApiSince=23)]
		global::Java.Util.Concurrent.CountDownLatch CustomerIdInitiatedLatch { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getIdentifiers' and count(parameter)=0]"
		[Register ("getIdentifiers", "()Ljava/util/Map;", "GetGetIdentifiersHandler", ApiSince=23)]
		global::System.Collections.Generic.IDictionary<string,string> Identifiers { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getInstallationId' and count(parameter)=0]"
		[Register ("getInstallationId", "()Ljava/lang/String;", "GetGetInstallationIdHandler:LocalyticsXamarin.Android.ILocalyticsDaoInvoker, Belnenor.Android.JavaBindings", ApiSince=23)]
		string InstallationId { get; set; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='isAppInForeground' and count(parameter)=0]"
		[Register ("isAppInForeground", "()Z", "GetIsAppInForegroundHandler", ApiSince=23)]
		bool IsAppInForeground { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='isAutoIntegrate' and count(parameter)=0]"
		[Register ("isAutoIntegrate", "()Z", "GetIsAutoIntegrateHandler", ApiSince=23)]
		bool IsAutoIntegrate { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='isPushDisabled' and count(parameter)=0]"
		[Register ("isPushDisabled", "()Z", "GetIsPushDisabledHandler", ApiSince=23)]
		bool IsPushDisabled { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getProxy' and count(parameter)=0]"
		[Register ("getProxy", "()Ljava/net/Proxy;", "GetGetProxyHandler", ApiSince=23)]
		global::Java.Net.Proxy Proxy { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getPushRegistrationId' and count(parameter)=0]"
		[Register ("getPushRegistrationId", "()Ljava/lang/String;", "GetGetPushRegistrationIdHandler", ApiSince=23)]
		string PushRegistrationId { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getTimeStringForSQLite' and count(parameter)=0]"
		[Register ("getTimeStringForSQLite", "()Ljava/lang/String;", "GetGetTimeStringForSQLiteHandler", ApiSince=23)]
		string TimeStringForSQLite { get; }

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCustomDimension' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("getCustomDimension", "(I)Ljava/lang/String;", "GetGetCustomDimension_IHandler")]
		string GetCustomDimension (int p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='getCustomerIdInMemory' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("getCustomerIdInMemory", "(Z)Ljava/lang/String;", "GetGetCustomerIdInMemory_ZHandler")]
		string GetCustomerIdInMemory (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='setCustomDimension' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("setCustomDimension", "(ILjava/lang/String;)V", "GetSetCustomDimension_ILjava_lang_String_Handler")]
		void SetCustomDimension (int p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='setScreenFlow' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[Register ("setScreenFlow", "(Ljava/util/List;)V", "GetSetScreenFlow_Ljava_util_List_Handler")]
		void SetScreenFlow (global::System.Collections.Generic.IList<string> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='setTestModeEnabled' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("setTestModeEnabled", "(Z)V", "GetSetTestModeEnabled_ZHandler")]
		void SetTestModeEnabled (bool p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='tagEvent' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("tagEvent", "(Ljava/lang/String;)V", "GetTagEvent_Ljava_lang_String_Handler")]
		void TagEvent (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='tagEvent' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map']]"
		[Register ("tagEvent", "(Ljava/lang/String;Ljava/util/Map;)V", "GetTagEvent_Ljava_lang_String_Ljava_util_Map_Handler")]
		void TagEvent (string p0, global::System.Collections.Generic.IDictionary<string,string> p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='tagEvent' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='long']]"
		[Register ("tagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V", "GetTagEvent_Ljava_lang_String_Ljava_util_Map_JHandler")]
		void TagEvent (string p0, global::System.Collections.Generic.IDictionary<string,string> p1, long p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='triggerInAppMessage' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("triggerInAppMessage", "(Ljava/lang/String;)V", "GetTriggerInAppMessage_Ljava_lang_String_Handler")]
		void TriggerInAppMessage (string p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='triggerInAppMessage' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map']]"
		[Register ("triggerInAppMessage", "(Ljava/lang/String;Ljava/util/Map;)V", "GetTriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Handler")]
		void TriggerInAppMessage (string p0, global::System.Collections.Generic.IDictionary<string,string> p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='triggerInAppMessage' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map'] and parameter[3][@type='boolean']]"
		[Register ("triggerInAppMessage", "(Ljava/lang/String;Ljava/util/Map;Z)V", "GetTriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ZHandler")]
		void TriggerInAppMessage (string p0, global::System.Collections.Generic.IDictionary<string,string> p1, bool p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/interface[@name='LocalyticsDao']/method[@name='upload' and count(parameter)=0]"
		[Register ("upload", "()V", "GetUploadHandler")]
		void Upload ();
		
	}

	/// <summary>
	/// DoNotGenerateAcw=true tells the Xamarin.Android build not to create a Java callable wrapper
	/// for this type, since it only wraps objects that already exist in Java. The attribute carries
	/// the same Java type name as the interface, so both map to the same Java type.
	/// </summary>
	[global::Android.Runtime.Register ("com/localytics/android/LocalyticsDao", DoNotGenerateAcw=true)]
	internal class ILocalyticsDaoInvoker : global::Java.Lang.Object, ILocalyticsDao {
		
		/// <summary>
		/// Reference to the interface's own Java class, found once when this type is initialised
		/// and shared by every instance. In the shown code only Validate reads it, to test whether
		/// a handle implements the interface.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/localytics/android/LocalyticsDao");

		/// <summary>
		/// Global reference to the concrete runtime class of the wrapped object, which can be an
		/// implementing class rather than the interface itself. Every GetMethodID call in this
		/// class resolves against it, so it must be set before any member is used. It holds
		/// IntPtr.Zero after Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// Reports this object's own class, rather than the static interface class, as the Java
		/// class of the peer to the base Java.Lang.Object.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Pairs with ThresholdClass by naming this invoker as the managed type of the peer.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (ILocalyticsDaoInvoker); }
		}

		/// <summary>
		/// Resolves or creates the managed peer for a raw handle. The caller's JniHandleOwnership
		/// decides whether the reference passes to the wrapper or stays with the caller.
		/// </summary>
		public static ILocalyticsDao GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<ILocalyticsDao> (handle, transfer);
		}

		/// <summary>
		/// Static because it runs inside the base-constructor argument list, before the instance
		/// exists. For example, a handle to a java.lang.String fails IsInstanceOf and throws
		/// InvalidCastException, whose message names java.lang.String and the interface. No peer is
		/// built in that case.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
				              JNIEnv.GetClassNameFromInstance (handle), "com.localytics.android.LocalyticsDao"));
			// Returns the handle unchanged so that it can be passed straight on to the base
			// constructor.
			return handle;
		}

		/// <summary>
		/// Releases the global class reference first, then lets the base class release the object
		/// handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			// The zero check, together with the reset on the next line, keeps a second Dispose
			// from deleting the same global reference twice.
			if (this.class_ref != IntPtr.Zero) JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			// Called last so that the base class still holds a valid Handle while class_ref is
			// being released.
			base.Dispose (disposing);
		}
		
		/// <summary>
		/// Validate runs before the base constructor stores the handle, so a wrong handle type
		/// fails fast and leaves no object behind.
		/// </summary>
		public ILocalyticsDaoInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// Uses Handle, which the base constructor has already set. GetObjectClass returns a
			// local reference that is valid only in the current JNI frame.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			// Promotes the class to a global reference so that it stays valid for later calls on
			// other frames and threads, until Dispose deletes it.
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			// The local reference is no longer needed once the global one exists. Deleting it
			// frees a slot in the frame's limited local-reference table.
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Connector for the Java-to-managed direction, named in the interface's Register attribute
		/// for getApiKey. It builds the delegate around n_GetApiKey on first request and returns
		/// the same instance afterwards.
		/// </summary>
		static Delegate GetGetApiKeyHandler ()
		{
			// The cache is static, so one delegate serves every implementation.
			// JNINativeWrapper.CreateDelegate wraps the method so that managed exceptions are
			// handled at the JNI boundary instead of crossing into Java unchecked.
			if (cb_getApiKey == null)
				cb_getApiKey = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetApiKey);
			return cb_getApiKey;
		}

		/// <summary>
		/// Called from Java with the JNI environment and the Java `this`. DoNotTransfer leaves
		/// ownership of native__this with the Java caller, because the reference belongs to its
		/// frame.
		/// </summary>
		static IntPtr n_GetApiKey (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// NewString creates a new Java string local reference. That reference is the value
			// Java receives as the method's return value.
			return JNIEnv.NewString (__this.ApiKey);
		}
		/// <summary>
		/// Shared delegate cache for the getApiKey connector. It is null until GetGetApiKeyHandler
		/// first runs.
		/// </summary>
		static Delegate cb_getApiKey;
		/// <summary>
		/// Per-instance cache of the getApiKey method ID. IntPtr.Zero means it has not been looked
		/// up yet.
		/// </summary>
		IntPtr id_getApiKey;
		public unsafe string ApiKey {
			get {
				// Looks the method ID up by exact name and signature, only on first use.
				// "()Ljava/lang/String;" means no arguments and a String result.
				if (id_getApiKey == IntPtr.Zero)
					id_getApiKey = JNIEnv.GetMethodID (class_ref, "getApiKey", "()Ljava/lang/String;");
				// TransferLocalRef hands the returned local reference to GetString, which converts
				// it to a managed string and takes over releasing it.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApiKey), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Same lazy connector pattern as for getApiKey, here for getAppContext.
		/// </summary>
		static Delegate GetGetAppContextHandler ()
		{
			if (cb_getAppContext == null)
				cb_getAppContext = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetAppContext);
			return cb_getAppContext;
		}

		/// <summary>
		/// Forwards Java's getAppContext call to the managed implementation.
		/// </summary>
		static IntPtr n_GetAppContext (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Context is a Java object, not a string, so it goes back through ToLocalJniHandle,
			// which gives Java a fresh local reference to the underlying object.
			return JNIEnv.ToLocalJniHandle (__this.AppContext);
		}
		static Delegate cb_getAppContext;
		IntPtr id_getAppContext;
		public unsafe global::Android.Content.Context AppContext {
			get {
				if (id_getAppContext == IntPtr.Zero)
					id_getAppContext = JNIEnv.GetMethodID (class_ref, "getAppContext", "()Landroid/content/Context;");
				// GetObject with TransferLocalRef returns the managed peer for the returned
				// Context, taking over the local reference from the call.
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (JNIEnv.CallObjectMethod  (Handle, id_getAppContext), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getCalendar, cached in cb_getCalendar.
		/// </summary>
		static Delegate GetGetCalendarHandler ()
		{
			if (cb_getCalendar == null)
				cb_getCalendar = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCalendar);
			return cb_getCalendar;
		}

		/// <summary>
		/// Forwards getCalendar to the managed implementation and returns its Calendar to Java as a
		/// local reference.
		/// </summary>
		static IntPtr n_GetCalendar (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Calendar);
		}
		static Delegate cb_getCalendar;
		IntPtr id_getCalendar;
		/// <summary>
		/// Returns a managed wrapper around the Calendar object the Java side produces. The method
		/// ID is resolved once per instance.
		/// </summary>
		public unsafe global::Java.Util.Calendar Calendar {
			get {
				if (id_getCalendar == IntPtr.Zero)
					id_getCalendar = JNIEnv.GetMethodID (class_ref, "getCalendar", "()Ljava/util/Calendar;");
				return global::Java.Lang.Object.GetObject<global::Java.Util.Calendar> (JNIEnv.CallObjectMethod  (Handle, id_getCalendar), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getCurrentTimeMillis. The delegate type returns long because the Java
		/// result is a primitive.
		/// </summary>
		static Delegate GetGetCurrentTimeMillisHandler ()
		{
			if (cb_getCurrentTimeMillis == null)
				cb_getCurrentTimeMillis = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, long>) n_GetCurrentTimeMillis);
			return cb_getCurrentTimeMillis;
		}

		/// <summary>
		/// A primitive long goes back directly, so no reference needs to be created or released.
		/// </summary>
		static long n_GetCurrentTimeMillis (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CurrentTimeMillis;
		}
		static Delegate cb_getCurrentTimeMillis;
		IntPtr id_getCurrentTimeMillis;
		public unsafe long CurrentTimeMillis {
			get {
				if (id_getCurrentTimeMillis == IntPtr.Zero)
					id_getCurrentTimeMillis = JNIEnv.GetMethodID (class_ref, "getCurrentTimeMillis", "()J");
				// Signature "()J" marks a long return, so CallLongMethod is used and the 64-bit
				// value comes back with no conversion.
				return JNIEnv.CallLongMethod  (Handle, id_getCurrentTimeMillis);
			}
		}

		/// <summary>
		/// Connector for the getter half of CustomerIdInMemory.
		/// </summary>
		static Delegate GetGetCustomerIdInMemoryHandler ()
		{
			if (cb_getCustomerIdInMemory == null)
				cb_getCustomerIdInMemory = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCustomerIdInMemory);
			return cb_getCustomerIdInMemory;
		}

		/// <summary>
		/// Returns the managed implementation's CustomerIdInMemory to Java as a new string local
		/// reference.
		/// </summary>
		static IntPtr n_GetCustomerIdInMemory (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.CustomerIdInMemory);
		}

		/// <summary>
		/// Connector for the setter half of CustomerIdInMemory, cached separately from the getter's
		/// delegate.
		/// </summary>
		static Delegate GetSetCustomerIdInMemory_Ljava_lang_String_Handler ()
		{
			if (cb_setCustomerIdInMemory_Ljava_lang_String_ == null)
				cb_setCustomerIdInMemory_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetCustomerIdInMemory_Ljava_lang_String_);
			return cb_setCustomerIdInMemory_Ljava_lang_String_;
		}

		/// <summary>
		/// Java passes the new value as native_p0. That reference belongs to the Java caller, so it
		/// is read with DoNotTransfer and never deleted here.
		/// </summary>
		static void n_SetCustomerIdInMemory_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Assigning the property runs the managed implementation's setter with the converted
			// string.
			__this.CustomerIdInMemory = p0;
		}
		/// <summary>
		/// The getter and setter each have their own delegate cache and their own method-ID cache,
		/// because they are separate Java methods.
		/// </summary>
		static Delegate cb_getCustomerIdInMemory;
		static Delegate cb_setCustomerIdInMemory_Ljava_lang_String_;
		IntPtr id_getCustomerIdInMemory;
		IntPtr id_setCustomerIdInMemory_Ljava_lang_String_;
		/// <summary>
		/// Maps the Java getCustomerIdInMemory/setCustomerIdInMemory pair onto one managed
		/// property.
		/// </summary>
		public unsafe string CustomerIdInMemory {
			get {
				if (id_getCustomerIdInMemory == IntPtr.Zero)
					id_getCustomerIdInMemory = JNIEnv.GetMethodID (class_ref, "getCustomerIdInMemory", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCustomerIdInMemory), JniHandleOwnership.TransferLocalRef);
			}
			// Calls setCustomerIdInMemory with signature "(Ljava/lang/String;)V", meaning one
			// String argument and no result.
			set {
				if (id_setCustomerIdInMemory_Ljava_lang_String_ == IntPtr.Zero)
					id_setCustomerIdInMemory_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCustomerIdInMemory", "(Ljava/lang/String;)V");
				// Creates a Java string local reference from the managed value, so that it can be
				// passed as a JNI argument.
				IntPtr native_value = JNIEnv.NewString (value);
				// The argument array lives on the stack, which needs no GC pinning and disappears
				// when the setter returns. This is why the member is marked unsafe.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				// The object handle, the cached method ID and the argument array are what the JNI
				// call needs to run the Java setter.
				JNIEnv.CallVoidMethod  (Handle, id_setCustomerIdInMemory_Ljava_lang_String_, __args);
				// Releases the string reference once the Java method has returned. Without this,
				// repeated sets from a long-running native frame would fill the local-reference
				// table.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Connector for getCustomerIdInitiatedLatch.
		/// </summary>
		static Delegate GetGetCustomerIdInitiatedLatchHandler ()
		{
			if (cb_getCustomerIdInitiatedLatch == null)
				cb_getCustomerIdInitiatedLatch = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetCustomerIdInitiatedLatch);
			return cb_getCustomerIdInitiatedLatch;
		}

		static IntPtr n_GetCustomerIdInitiatedLatch (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed implementation's CountDownLatch goes back to Java as a local reference
			// to the underlying Java object.
			return JNIEnv.ToLocalJniHandle (__this.CustomerIdInitiatedLatch);
		}
		static Delegate cb_getCustomerIdInitiatedLatch;
		IntPtr id_getCustomerIdInitiatedLatch;
		/// <summary>
		/// Returns the Java CountDownLatch the wrapped object exposes. The wrapper refers to that
		/// Java object rather than building a new latch.
		/// </summary>
		public unsafe global::Java.Util.Concurrent.CountDownLatch CustomerIdInitiatedLatch {
			get {
				if (id_getCustomerIdInitiatedLatch == IntPtr.Zero)
					id_getCustomerIdInitiatedLatch = JNIEnv.GetMethodID (class_ref, "getCustomerIdInitiatedLatch", "()Ljava/util/concurrent/CountDownLatch;");
				return global::Java.Lang.Object.GetObject<global::Java.Util.Concurrent.CountDownLatch> (JNIEnv.CallObjectMethod  (Handle, id_getCustomerIdInitiatedLatch), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getIdentifiers, whose Java result is a java.util.Map.
		/// </summary>
		static Delegate GetGetIdentifiersHandler ()
		{
			if (cb_getIdentifiers == null)
				cb_getIdentifiers = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetIdentifiers);
			return cb_getIdentifiers;
		}

		static IntPtr n_GetIdentifiers (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaDictionary.ToLocalJniHandle turns the managed IDictionary into a java.util.Map
			// local reference that Java can receive.
			return global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (__this.Identifiers);
		}
		static Delegate cb_getIdentifiers;
		IntPtr id_getIdentifiers;
		/// <summary>
		/// Exposes Java's Map&lt;String,String&gt; as a managed IDictionary&lt;string,string&gt;.
		/// </summary>
		public unsafe global::System.Collections.Generic.IDictionary<string,string> Identifiers {
			get {
				if (id_getIdentifiers == IntPtr.Zero)
					id_getIdentifiers = JNIEnv.GetMethodID (class_ref, "getIdentifiers", "()Ljava/util/Map;");
				// FromJniHandle wraps the returned Map as an IDictionary. TransferLocalRef hands
				// it the local reference from the call.
				return global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getIdentifiers), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for the getter half of InstallationId, built the same way as the
		/// CustomerIdInMemory getter.
		/// </summary>
		static Delegate GetGetInstallationIdHandler ()
		{
			if (cb_getInstallationId == null)
				cb_getInstallationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetInstallationId);
			return cb_getInstallationId;
		}

		/// <summary>
		/// Returns the managed InstallationId to Java as a new string local reference.
		/// </summary>
		static IntPtr n_GetInstallationId (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.InstallationId);
		}

		/// <summary>
		/// Connector for setInstallationId.
		/// </summary>
		static Delegate GetSetInstallationId_Ljava_lang_String_Handler ()
		{
			if (cb_setInstallationId_Ljava_lang_String_ == null)
				cb_setInstallationId_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetInstallationId_Ljava_lang_String_);
			return cb_setInstallationId_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the Java string argument without taking ownership, then assigns it to the managed
		/// property.
		/// </summary>
		static void n_SetInstallationId_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.InstallationId = p0;
		}
		static Delegate cb_getInstallationId;
		static Delegate cb_setInstallationId_Ljava_lang_String_;
		IntPtr id_getInstallationId;
		IntPtr id_setInstallationId_Ljava_lang_String_;
		/// <summary>
		/// Pairs Java getInstallationId and setInstallationId into one property, with an
		/// independent method ID for each.
		/// </summary>
		public unsafe string InstallationId {
			get {
				if (id_getInstallationId == IntPtr.Zero)
					id_getInstallationId = JNIEnv.GetMethodID (class_ref, "getInstallationId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getInstallationId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Signature "(Ljava/lang/String;)V" matches the single String argument built
				// below.
				if (id_setInstallationId_Ljava_lang_String_ == IntPtr.Zero)
					id_setInstallationId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setInstallationId", "(Ljava/lang/String;)V");
				// Temporary local reference for the argument, deleted right after the call.
				IntPtr native_value = JNIEnv.NewString (value);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_value);
				JNIEnv.CallVoidMethod  (Handle, id_setInstallationId_Ljava_lang_String_, __args);
				// Releases the argument reference so that it does not build up across repeated
				// calls.
				JNIEnv.DeleteLocalRef (native_value);
			}
		}

		/// <summary>
		/// Connector for isAppInForeground. The delegate returns bool to match the Java boolean
		/// result.
		/// </summary>
		static Delegate GetIsAppInForegroundHandler ()
		{
			if (cb_isAppInForeground == null)
				cb_isAppInForeground = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAppInForeground);
			return cb_isAppInForeground;
		}

		/// <summary>
		/// Forwards the call and returns the managed boolean directly, with no reference to manage.
		/// </summary>
		static bool n_IsAppInForeground (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAppInForeground;
		}
		static Delegate cb_isAppInForeground;
		IntPtr id_isAppInForeground;
		/// <summary>
		/// Signature "()Z" marks a boolean result, which is read with CallBooleanMethod.
		/// </summary>
		public unsafe bool IsAppInForeground {
			get {
				if (id_isAppInForeground == IntPtr.Zero)
					id_isAppInForeground = JNIEnv.GetMethodID (class_ref, "isAppInForeground", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isAppInForeground);
			}
		}

		/// <summary>
		/// Connector for isAutoIntegrate, built the same way as isAppInForeground.
		/// </summary>
		static Delegate GetIsAutoIntegrateHandler ()
		{
			if (cb_isAutoIntegrate == null)
				cb_isAutoIntegrate = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsAutoIntegrate);
			return cb_isAutoIntegrate;
		}

		/// <summary>
		/// Returns the managed implementation's IsAutoIntegrate value to Java as a plain boolean.
		/// </summary>
		static bool n_IsAutoIntegrate (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsAutoIntegrate;
		}
		static Delegate cb_isAutoIntegrate;
		IntPtr id_isAutoIntegrate;
		/// <summary>
		/// Calls isAutoIntegrate on the wrapped object, resolving "()Z" once per instance.
		/// </summary>
		public unsafe bool IsAutoIntegrate {
			get {
				if (id_isAutoIntegrate == IntPtr.Zero)
					id_isAutoIntegrate = JNIEnv.GetMethodID (class_ref, "isAutoIntegrate", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isAutoIntegrate);
			}
		}

		/// <summary>
		/// Connector for isPushDisabled.
		/// </summary>
		static Delegate GetIsPushDisabledHandler ()
		{
			if (cb_isPushDisabled == null)
				cb_isPushDisabled = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_IsPushDisabled);
			return cb_isPushDisabled;
		}

		/// <summary>
		/// Forwards isPushDisabled and returns the boolean unchanged.
		/// </summary>
		static bool n_IsPushDisabled (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.IsPushDisabled;
		}
		static Delegate cb_isPushDisabled;
		IntPtr id_isPushDisabled;
		/// <summary>
		/// Reads isPushDisabled from the wrapped Java object through CallBooleanMethod.
		/// </summary>
		public unsafe bool IsPushDisabled {
			get {
				if (id_isPushDisabled == IntPtr.Zero)
					id_isPushDisabled = JNIEnv.GetMethodID (class_ref, "isPushDisabled", "()Z");
				return JNIEnv.CallBooleanMethod (Handle, id_isPushDisabled);
			}
		}

		/// <summary>
		/// Connector for getProxy.
		/// </summary>
		static Delegate GetGetProxyHandler ()
		{
			if (cb_getProxy == null)
				cb_getProxy = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetProxy);
			return cb_getProxy;
		}

		static IntPtr n_GetProxy (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Returns the managed implementation's java.net.Proxy to Java as a local reference.
			return JNIEnv.ToLocalJniHandle (__this.Proxy);
		}
		static Delegate cb_getProxy;
		IntPtr id_getProxy;
		/// <summary>
		/// Returns a managed wrapper for the Java Proxy object. TransferLocalRef passes the call's
		/// local reference to GetObject.
		/// </summary>
		public unsafe global::Java.Net.Proxy Proxy {
			get {
				if (id_getProxy == IntPtr.Zero)
					id_getProxy = JNIEnv.GetMethodID (class_ref, "getProxy", "()Ljava/net/Proxy;");
				return global::Java.Lang.Object.GetObject<global::Java.Net.Proxy> (JNIEnv.CallObjectMethod  (Handle, id_getProxy), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getPushRegistrationId.
		/// </summary>
		static Delegate GetGetPushRegistrationIdHandler ()
		{
			if (cb_getPushRegistrationId == null)
				cb_getPushRegistrationId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetPushRegistrationId);
			return cb_getPushRegistrationId;
		}

		/// <summary>
		/// Returns the managed implementation's registration ID string to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetPushRegistrationId (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.PushRegistrationId);
		}
		static Delegate cb_getPushRegistrationId;
		IntPtr id_getPushRegistrationId;
		/// <summary>
		/// Reads getPushRegistrationId and converts the Java String result to a managed string.
		/// </summary>
		public unsafe string PushRegistrationId {
			get {
				if (id_getPushRegistrationId == IntPtr.Zero)
					id_getPushRegistrationId = JNIEnv.GetMethodID (class_ref, "getPushRegistrationId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPushRegistrationId), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getTimeStringForSQLite.
		/// </summary>
		static Delegate GetGetTimeStringForSQLiteHandler ()
		{
			if (cb_getTimeStringForSQLite == null)
				cb_getTimeStringForSQLite = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetTimeStringForSQLite);
			return cb_getTimeStringForSQLite;
		}

		/// <summary>
		/// Forwards getTimeStringForSQLite and returns the managed string to Java as a new local
		/// reference.
		/// </summary>
		static IntPtr n_GetTimeStringForSQLite (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.TimeStringForSQLite);
		}
		static Delegate cb_getTimeStringForSQLite;
		IntPtr id_getTimeStringForSQLite;
		/// <summary>
		/// Calls getTimeStringForSQLite and returns its String result unchanged. Any formatting
		/// happens on the Java side.
		/// </summary>
		public unsafe string TimeStringForSQLite {
			get {
				if (id_getTimeStringForSQLite == IntPtr.Zero)
					id_getTimeStringForSQLite = JNIEnv.GetMethodID (class_ref, "getTimeStringForSQLite", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getTimeStringForSQLite), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Connector for getCustomDimension(int). The int parameter sits in the delegate type
		/// between the two handles and the result.
		/// </summary>
		static Delegate GetGetCustomDimension_IHandler ()
		{
			if (cb_getCustomDimension_I == null)
				cb_getCustomDimension_I = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr>) n_GetCustomDimension_I);
			return cb_getCustomDimension_I;
		}

		/// <summary>
		/// p0 arrives as a plain int, so only the result needs converting into a Java string.
		/// </summary>
		static IntPtr n_GetCustomDimension_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetCustomDimension (p0));
		}
		static Delegate cb_getCustomDimension_I;
		IntPtr id_getCustomDimension_I;
		/// <summary>
		/// Calls getCustomDimension with signature "(I)Ljava/lang/String;", meaning one int
		/// argument and a String result.
		/// </summary>
		public unsafe string GetCustomDimension (int p0)
		{
			if (id_getCustomDimension_I == IntPtr.Zero)
				id_getCustomDimension_I = JNIEnv.GetMethodID (class_ref, "getCustomDimension", "(I)Ljava/lang/String;");
			// A one-slot argument array for the single int parameter.
			JValue* __args = stackalloc JValue [1];
			// The int is stored in the JValue by value. For example, GetCustomDimension(3) passes
			// 3 directly, and no reference has to be released afterwards.
			__args [0] = new JValue (p0);
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCustomDimension_I, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for the one-argument getCustomerIdInMemory overload. It is cached separately
		/// from the parameterless property getter's delegate.
		/// </summary>
		static Delegate GetGetCustomerIdInMemory_ZHandler ()
		{
			if (cb_getCustomerIdInMemory_Z == null)
				cb_getCustomerIdInMemory_Z = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool, IntPtr>) n_GetCustomerIdInMemory_Z);
			return cb_getCustomerIdInMemory_Z;
		}

		/// <summary>
		/// The bool argument arrives as a primitive and is passed straight to the managed overload.
		/// </summary>
		static IntPtr n_GetCustomerIdInMemory_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.GetCustomerIdInMemory (p0));
		}
		static Delegate cb_getCustomerIdInMemory_Z;
		IntPtr id_getCustomerIdInMemory_Z;
		/// <summary>
		/// Shares its Java name with the CustomerIdInMemory getter but uses signature "(Z)...", so
		/// GetMethodID returns a different method ID, cached in its own field.
		/// </summary>
		public unsafe string GetCustomerIdInMemory (bool p0)
		{
			if (id_getCustomerIdInMemory_Z == IntPtr.Zero)
				id_getCustomerIdInMemory_Z = JNIEnv.GetMethodID (class_ref, "getCustomerIdInMemory", "(Z)Ljava/lang/String;");
			JValue* __args = stackalloc JValue [1];
			// The boolean goes into the JValue by value, so this overload needs no reference
			// cleanup.
			__args [0] = new JValue (p0);
			return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getCustomerIdInMemory_Z, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Connector for setCustomDimension(int, String).
		/// </summary>
		static Delegate GetSetCustomDimension_ILjava_lang_String_Handler ()
		{
			if (cb_setCustomDimension_ILjava_lang_String_ == null)
				cb_setCustomDimension_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n_SetCustomDimension_ILjava_lang_String_);
			return cb_setCustomDimension_ILjava_lang_String_;
		}

		/// <summary>
		/// Converts only the String argument. The int p0 arrives as a primitive.
		/// </summary>
		static void n_SetCustomDimension_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.SetCustomDimension (p0, p1);
		}
		static Delegate cb_setCustomDimension_ILjava_lang_String_;
		IntPtr id_setCustomDimension_ILjava_lang_String_;
		/// <summary>
		/// Calls setCustomDimension with signature "(ILjava/lang/String;)V".
		/// </summary>
		public unsafe void SetCustomDimension (int p0, string p1)
		{
			if (id_setCustomDimension_ILjava_lang_String_ == IntPtr.Zero)
				id_setCustomDimension_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setCustomDimension", "(ILjava/lang/String;)V");
			IntPtr native_p1 = JNIEnv.NewString (p1);
			// The slot order must follow the signature, with the int first and the String second.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			// For example, SetCustomDimension(2, "gold") fills slot 0 with 2 and slot 1 with a
			// local reference to "gold". A swapped order would not match the resolved signature.
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_setCustomDimension_ILjava_lang_String_, __args);
			 // Only the String slot holds a reference, so it is the only one released.
			 JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector for setScreenFlow, whose Java argument is a java.util.List.
		/// </summary>
		static Delegate GetSetScreenFlow_Ljava_util_List_Handler ()
		{
			if (cb_setScreenFlow_Ljava_util_List_ == null)
				cb_setScreenFlow_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetScreenFlow_Ljava_util_List_);
			return cb_setScreenFlow_Ljava_util_List_;
		}

		static void n_SetScreenFlow_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// JavaList.FromJniHandle wraps the incoming List without taking ownership, because the
			// reference belongs to the Java caller.
			global::System.Collections.Generic.IList<string> p0 = global::Android.Runtime.JavaList<string>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetScreenFlow (p0);
		}
		static Delegate cb_setScreenFlow_Ljava_util_List_;
		IntPtr id_setScreenFlow_Ljava_util_List_;
		/// <summary>
		/// Passes a managed list of strings to Java setScreenFlow.
		/// </summary>
		public unsafe void SetScreenFlow (global::System.Collections.Generic.IList<string> p0)
		{
			if (id_setScreenFlow_Ljava_util_List_ == IntPtr.Zero)
				id_setScreenFlow_Ljava_util_List_ = JNIEnv.GetMethodID (class_ref, "setScreenFlow", "(Ljava/util/List;)V");
			// JavaList.ToLocalJniHandle turns the managed IList into a java.util.List local
			// reference for the call.
			IntPtr native_p0 = global::Android.Runtime.JavaList<string>.ToLocalJniHandle (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_setScreenFlow_Ljava_util_List_, __args);
			// Releases the list reference after the Java method has returned.
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Connector for setTestModeEnabled(boolean).
		/// </summary>
		static Delegate GetSetTestModeEnabled_ZHandler ()
		{
			if (cb_setTestModeEnabled_Z == null)
				cb_setTestModeEnabled_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_SetTestModeEnabled_Z);
			return cb_setTestModeEnabled_Z;
		}

		/// <summary>
		/// Forwards the primitive flag straight to the managed implementation.
		/// </summary>
		static void n_SetTestModeEnabled_Z (IntPtr jnienv, IntPtr native__this, bool p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetTestModeEnabled (p0);
		}
		static Delegate cb_setTestModeEnabled_Z;
		IntPtr id_setTestModeEnabled_Z;
		/// <summary>
		/// Signature "(Z)V" means one boolean argument and no result.
		/// </summary>
		public unsafe void SetTestModeEnabled (bool p0)
		{
			if (id_setTestModeEnabled_Z == IntPtr.Zero)
				id_setTestModeEnabled_Z = JNIEnv.GetMethodID (class_ref, "setTestModeEnabled", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			// The flag is stored by value, so this call creates no references that need releasing.
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod  (Handle, id_setTestModeEnabled_Z, __args);
		}

		/// <summary>
		/// Connector for the one-argument tagEvent overload. Each of the three tagEvent overloads
		/// has its own connector and delegate cache.
		/// </summary>
		static Delegate GetTagEvent_Ljava_lang_String_Handler ()
		{
			if (cb_tagEvent_Ljava_lang_String_ == null)
				cb_tagEvent_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TagEvent_Ljava_lang_String_);
			return cb_tagEvent_Ljava_lang_String_;
		}

		/// <summary>
		/// Reads the event-name string without taking ownership and forwards it to the matching
		/// managed overload.
		/// </summary>
		static void n_TagEvent_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TagEvent (p0);
		}
		static Delegate cb_tagEvent_Ljava_lang_String_;
		IntPtr id_tagEvent_Ljava_lang_String_;
		/// <summary>
		/// Signature "(Ljava/lang/String;)V" selects the one-argument tagEvent among the three Java
		/// overloads.
		/// </summary>
		public unsafe void TagEvent (string p0)
		{
			if (id_tagEvent_Ljava_lang_String_ == IntPtr.Zero)
				id_tagEvent_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "tagEvent", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_tagEvent_Ljava_lang_String_, __args);
			 // Releases the event-name reference after the Java call returns.
			 JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Connector for tagEvent(String, Map).
		/// </summary>
		static Delegate GetTagEvent_Ljava_lang_String_Ljava_util_Map_Handler ()
		{
			if (cb_tagEvent_Ljava_lang_String_Ljava_util_Map_ == null)
				cb_tagEvent_Ljava_lang_String_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_TagEvent_Ljava_lang_String_Ljava_util_Map_);
			return cb_tagEvent_Ljava_lang_String_Ljava_util_Map_;
		}

		static void n_TagEvent_Ljava_lang_String_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Map as an IDictionary without taking ownership of the Java
			// caller's reference.
			global::System.Collections.Generic.IDictionary<string, string> p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.TagEvent (p0, p1);
		}
		static Delegate cb_tagEvent_Ljava_lang_String_Ljava_util_Map_;
		IntPtr id_tagEvent_Ljava_lang_String_Ljava_util_Map_;
		/// <summary>
		/// Selects the String-and-Map overload of tagEvent through its exact signature.
		/// </summary>
		public unsafe void TagEvent (string p0, global::System.Collections.Generic.IDictionary<string,string> p1)
		{
			if (id_tagEvent_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_tagEvent_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "tagEvent", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Turns the managed dictionary into a java.util.Map local reference, the second
			// reference this call must release.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_tagEvent_Ljava_lang_String_Ljava_util_Map_, __args);
			 // Both argument references are released after the call, one per converted argument.
			 JNIEnv.DeleteLocalRef (native_p0);
			 JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector for tagEvent(String, Map, long). The long sits last in the delegate type.
		/// </summary>
		static Delegate GetTagEvent_Ljava_lang_String_Ljava_util_Map_JHandler ()
		{
			if (cb_tagEvent_Ljava_lang_String_Ljava_util_Map_J == null)
				cb_tagEvent_Ljava_lang_String_Ljava_util_Map_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, long>) n_TagEvent_Ljava_lang_String_Ljava_util_Map_J);
			return cb_tagEvent_Ljava_lang_String_Ljava_util_Map_J;
		}

		/// <summary>
		/// p2 arrives as a primitive long, so only the string and the map need converting.
		/// </summary>
		static void n_TagEvent_Ljava_lang_String_Ljava_util_Map_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, string> p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.TagEvent (p0, p1, p2);
		}
		static Delegate cb_tagEvent_Ljava_lang_String_Ljava_util_Map_J;
		IntPtr id_tagEvent_Ljava_lang_String_Ljava_util_Map_J;
		/// <summary>
		/// Selects the three-argument tagEvent through signature
		/// "(Ljava/lang/String;Ljava/util/Map;J)V", in which J is long.
		/// </summary>
		public unsafe void TagEvent (string p0, global::System.Collections.Generic.IDictionary<string,string> p1, long p2)
		{
			if (id_tagEvent_Ljava_lang_String_Ljava_util_Map_J == IntPtr.Zero)
				id_tagEvent_Ljava_lang_String_Ljava_util_Map_J = JNIEnv.GetMethodID (class_ref, "tagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			// Three slots in signature order. For example, TagEvent("buy", attrs, 250) fills them
			// with a string reference, a map reference and the value 250.
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// The long is stored by value, so only slots 0 and 1 hold references that need
			// releasing.
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod  (Handle, id_tagEvent_Ljava_lang_String_Ljava_util_Map_J, __args);
			 // Releases the string and the map references. The long needs no cleanup.
			 JNIEnv.DeleteLocalRef (native_p0);
			 JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector for the one-argument triggerInAppMessage overload. Each of the three overloads
		/// caches its delegate separately.
		/// </summary>
		static Delegate GetTriggerInAppMessage_Ljava_lang_String_Handler ()
		{
			if (cb_triggerInAppMessage_Ljava_lang_String_ == null)
				cb_triggerInAppMessage_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_TriggerInAppMessage_Ljava_lang_String_);
			return cb_triggerInAppMessage_Ljava_lang_String_;
		}

		/// <summary>
		/// Forwards the Java string argument, read without taking ownership, to the one-argument
		/// managed overload.
		/// </summary>
		static void n_TriggerInAppMessage_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.TriggerInAppMessage (p0);
		}
		static Delegate cb_triggerInAppMessage_Ljava_lang_String_;
		IntPtr id_triggerInAppMessage_Ljava_lang_String_;
		/// <summary>
		/// Signature "(Ljava/lang/String;)V" picks the one-argument Java overload.
		/// </summary>
		public unsafe void TriggerInAppMessage (string p0)
		{
			if (id_triggerInAppMessage_Ljava_lang_String_ == IntPtr.Zero)
				id_triggerInAppMessage_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "triggerInAppMessage", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (native_p0);
			JNIEnv.CallVoidMethod  (Handle, id_triggerInAppMessage_Ljava_lang_String_, __args);
			 // Releases the trigger-name reference after the call returns.
			 JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Connector for triggerInAppMessage(String, Map).
		/// </summary>
		static Delegate GetTriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Handler ()
		{
			if (cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ == null)
				cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_TriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_);
			return cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_;
		}

		/// <summary>
		/// Converts both reference arguments without taking ownership, then forwards them.
		/// </summary>
		static void n_TriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, string> p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.TriggerInAppMessage (p0, p1);
		}
		static Delegate cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_;
		IntPtr id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_;
		/// <summary>
		/// Selects the String-and-Map overload through its exact signature and cached method ID.
		/// </summary>
		public unsafe void TriggerInAppMessage (string p0, global::System.Collections.Generic.IDictionary<string,string> p1)
		{
			if (id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
				id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "triggerInAppMessage", "(Ljava/lang/String;Ljava/util/Map;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Map conversion creates a second local reference, released after the call.
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			JNIEnv.CallVoidMethod  (Handle, id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_, __args);
			 // Releases both argument references in the order they were created.
			 JNIEnv.DeleteLocalRef (native_p0);
			 JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector for triggerInAppMessage(String, Map, boolean).
		/// </summary>
		static Delegate GetTriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_ZHandler ()
		{
			if (cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z == null)
				cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, bool>) n_TriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z);
			return cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z;
		}

		/// <summary>
		/// The trailing boolean arrives as a primitive and is forwarded with the converted string
		/// and map.
		/// </summary>
		static void n_TriggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, bool p2)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.String p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, string> p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.TriggerInAppMessage (p0, p1, p2);
		}
		static Delegate cb_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z;
		IntPtr id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z;
		/// <summary>
		/// Signature "(Ljava/lang/String;Ljava/util/Map;Z)V", in which Z is boolean, picks the
		/// three-argument overload.
		/// </summary>
		public unsafe void TriggerInAppMessage (string p0, global::System.Collections.Generic.IDictionary<string,string> p1, bool p2)
		{
			if (id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z == IntPtr.Zero)
				id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z = JNIEnv.GetMethodID (class_ref, "triggerInAppMessage", "(Ljava/lang/String;Ljava/util/Map;Z)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			// The boolean sits in slot 2 by value, after the two reference slots the signature
			// lists first.
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod  (Handle, id_triggerInAppMessage_Ljava_lang_String_Ljava_util_Map_Z, __args);
			 // Releases only the string and map references, the two reference arguments of this
			 // call.
			 JNIEnv.DeleteLocalRef (native_p0);
			 JNIEnv.DeleteLocalRef (native_p1);
		}

		/// <summary>
		/// Connector for upload, which takes no arguments and returns nothing.
		/// </summary>
		static Delegate GetUploadHandler ()
		{
			if (cb_upload == null)
				cb_upload = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_Upload);
			return cb_upload;
		}

		/// <summary>
		/// Forwards Java's upload call to the managed implementation. There is nothing to convert.
		/// </summary>
		static void n_Upload (IntPtr jnienv, IntPtr native__this)
		{
			global::LocalyticsXamarin.Android.ILocalyticsDao __this = global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.Upload ();
		}
		static Delegate cb_upload;
		IntPtr id_upload;
		/// <summary>
		/// Signature "()V" means no arguments and no result, so the call passes no argument array.
		/// </summary>
		public unsafe void Upload ()
		{
			if (id_upload == IntPtr.Zero)
				id_upload = JNIEnv.GetMethodID (class_ref, "upload", "()V");
			JNIEnv.CallVoidMethod  (Handle, id_upload);
		}

	}
}
