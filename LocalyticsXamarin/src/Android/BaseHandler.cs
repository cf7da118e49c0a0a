/*
 * Lets managed code subclass and call the Java class com/localytics/android/BaseHandler, an
 * android.os.Handler, through JNI. Java reaches managed overrides by way of the Register
 * attributes. Each one names a Get…Handler method that builds, once, a delegate to a static n_…
 * method. That method recovers the managed peer from the JNI this pointer and invokes the matching
 * member. Calls from managed code into Java use method and field IDs looked up lazily against
 * class_ref and kept in static fields. BaseHandlerInvoker supplies the abstract members for Java
 * instances that have no managed subclass, forwarding each straight to Java.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Android.Runtime;

namespace LocalyticsXamarin.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']"
	[global::Android.Runtime.Register ("com/localytics/android/BaseHandler", DoNotGenerateAcw=true)]
	public abstract class BaseHandler : global::Android.OS.Handler {
		/// <summary>
		/// JNI field IDs for the two boolean fields stay zero until the first get or set looks them
		/// up; an ID stays valid while the class is loaded, so one lookup serves every instance.
		/// </summary>
		static IntPtr doesRetry_jfieldId;
		static IntPtr shouldProcessPendingUploadMessage_jfieldId;
		/// <summary>
		/// FindClass fills this by reference on first use and returns the stored class reference on
		/// later calls.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/localytics/android/BaseHandler", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, this is what the virtual wrappers compare against: a
		/// GetType() equal to ThresholdType marks a plain peer that Java may dispatch virtually,
		/// anything else is a managed subclass that needs a non-virtual call to reach this class's
		/// Java body.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseHandler); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer says whether the wrapper takes over
		/// javaReference or only borrows it.
		/// </summary>
		protected BaseHandler (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate cb__deleteUploadedData_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates the JNI-callable delegate at most once and reuses it; the Register attribute on
		/// _deleteUploadedData names this method so the runtime can hand the delegate to Java as
		/// the native implementation.
		/// </summary>
		static Delegate Get_deleteUploadedData_IHandler ()
		{
			if (cb__deleteUploadedData_I == null)
				cb__deleteUploadedData_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n__deleteUploadedData_I);
			return cb__deleteUploadedData_I;
		}

		/// <summary>
		/// Entry point when Java calls _deleteUploadedData: native__this belongs to the JNI call
		/// frame, hence DoNotTransfer, and the call dispatches virtually to whichever managed
		/// subclass implements the abstract method.
		/// </summary>
		static void n__deleteUploadedData_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this._deleteUploadedData (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_deleteUploadedData' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("_deleteUploadedData", "(I)V", "Get_deleteUploadedData_IHandler")]
		protected abstract void _deleteUploadedData (int p0);

		// Metadata.xml XPath field reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/field[@name='doesRetry']"
		[Register ("doesRetry")]
		protected bool DoesRetry {
			// Reads the Java field directly on this instance each time, so the value is never
			// stale; Z is the JNI signature code for boolean.
			get {
				if (doesRetry_jfieldId == IntPtr.Zero)
					doesRetry_jfieldId = JNIEnv.GetFieldID (class_ref, "doesRetry", "Z");
				return JNIEnv.GetBooleanField (Handle, doesRetry_jfieldId);
			}
			set {
				if (doesRetry_jfieldId == IntPtr.Zero)
					doesRetry_jfieldId = JNIEnv.GetFieldID (class_ref, "doesRetry", "Z");
				try {
					JNIEnv.SetField (Handle, doesRetry_jfieldId, value);
				} finally {
				}
			}
		}

		static Delegate cb__getDataToUpload;
#pragma warning disable 0169
		static Delegate Get_getDataToUploadHandler ()
		{
			if (cb__getDataToUpload == null)
				cb__getDataToUpload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n__getDataToUpload);
			return cb__getDataToUpload;
		}

		/// <summary>
		/// Converts the managed TreeMap back into a JNI local reference, which Java receives as the
		/// return value of its _getDataToUpload call.
		/// </summary>
		static IntPtr n__getDataToUpload (IntPtr jnienv, IntPtr native__this)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this._getDataToUpload ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_getDataToUpload' and count(parameter)=0]"
		[Register ("_getDataToUpload", "()Ljava/util/TreeMap;", "Get_getDataToUploadHandler")]
		protected abstract global::Java.Util.TreeMap _getDataToUpload ();

		static Delegate cb__getMaxRowToUpload;
#pragma warning disable 0169
		static Delegate Get_getMaxRowToUploadHandler ()
		{
			if (cb__getMaxRowToUpload == null)
				cb__getMaxRowToUpload = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n__getMaxRowToUpload);
			return cb__getMaxRowToUpload;
		}

		/// <summary>
		/// The int result passes straight through with no reference conversion.
		/// </summary>
		static int n__getMaxRowToUpload (IntPtr jnienv, IntPtr native__this)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this._getMaxRowToUpload ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_getMaxRowToUpload' and count(parameter)=0]"
		[Register ("_getMaxRowToUpload", "()I", "Get_getMaxRowToUploadHandler")]
		protected abstract int _getMaxRowToUpload ();

		// Metadata.xml XPath field reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/field[@name='shouldProcessPendingUploadMessage']"
		[Register ("shouldProcessPendingUploadMessage")]
		protected bool ShouldProcessPendingUploadMessage {
			get {
				if (shouldProcessPendingUploadMessage_jfieldId == IntPtr.Zero)
					shouldProcessPendingUploadMessage_jfieldId = JNIEnv.GetFieldID (class_ref, "shouldProcessPendingUploadMessage", "Z");
				return JNIEnv.GetBooleanField (Handle, shouldProcessPendingUploadMessage_jfieldId);
			}
			set {
				if (shouldProcessPendingUploadMessage_jfieldId == IntPtr.Zero)
					shouldProcessPendingUploadMessage_jfieldId = JNIEnv.GetFieldID (class_ref, "shouldProcessPendingUploadMessage", "Z");
				try {
					JNIEnv.SetField (Handle, shouldProcessPendingUploadMessage_jfieldId, value);
				} finally {
				}
			}
		}

		static Delegate cb__onUploadCompleted_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate Get_onUploadCompleted_Ljava_lang_String_Handler ()
		{
			if (cb__onUploadCompleted_Ljava_lang_String_ == null)
				cb__onUploadCompleted_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n__onUploadCompleted_Ljava_lang_String_);
			return cb__onUploadCompleted_Ljava_lang_String_;
		}

		static void n__onUploadCompleted_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string without taking ownership of native_p0,
			// which stays owned by the JNI frame.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this._onUploadCompleted (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_onUploadCompleted' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("_onUploadCompleted", "(Ljava/lang/String;)V", "Get_onUploadCompleted_Ljava_lang_String_Handler")]
		protected abstract void _onUploadCompleted (string p0);

		static Delegate cb__uploadCallback_ILjava_lang_String_;
#pragma warning disable 0169
		static Delegate Get_uploadCallback_ILjava_lang_String_Handler ()
		{
			if (cb__uploadCallback_ILjava_lang_String_ == null)
				cb__uploadCallback_ILjava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int, IntPtr>) n__uploadCallback_ILjava_lang_String_);
			return cb__uploadCallback_ILjava_lang_String_;
		}

		static void n__uploadCallback_ILjava_lang_String_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this._uploadCallback (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method ID for the Java-side _uploadCallback, resolved on the first call and reused
		/// afterwards.
		/// </summary>
		static IntPtr id__uploadCallback_ILjava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_uploadCallback' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='java.lang.String']]"
		[Register ("_uploadCallback", "(ILjava/lang/String;)V", "Get_uploadCallback_ILjava_lang_String_Handler")]
		protected virtual unsafe void _uploadCallback (int p0, string p1)
		{
			if (id__uploadCallback_ILjava_lang_String_ == IntPtr.Zero)
				id__uploadCallback_ILjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "_uploadCallback", "(ILjava/lang/String;)V");
			// Makes a Java string local reference for the argument; the finally block deletes it
			// whether or not the call throws, so repeated callbacks do not pile up local
			// references.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				// The arguments fill a stack-allocated JValue array in the order of the
				// (ILjava/lang/String;)V signature: the int first, then the string reference.
				JValue* __args = stackalloc JValue [2];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				// Example: a managed MyHandler overrides _uploadCallback and calls
				// base._uploadCallback(...). GetType() is MyHandler, not BaseHandler, so the else
				// branch runs Java's own body non-virtually. A virtual call would be routed back
				// through n__uploadCallback_ILjava_lang_String_ to MyHandler's override and
				// recurse without end. The non-virtual method ID is looked up on each such call
				// rather than kept.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod (Handle, id__uploadCallback_ILjava_lang_String_, __args);
				else
					JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "_uploadCallback", "(ILjava/lang/String;)V"), __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static Delegate cb_enterWakeLock;
#pragma warning disable 0169
		static Delegate GetEnterWakeLockHandler ()
		{
			if (cb_enterWakeLock == null)
				cb_enterWakeLock = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_EnterWakeLock);
			return cb_enterWakeLock;
		}

		/// <summary>
		/// Called when Java invokes enterWakeLock; it lands in the managed EnterWakeLock, which a
		/// subclass may override.
		/// </summary>
		static void n_EnterWakeLock (IntPtr jnienv, IntPtr native__this)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.EnterWakeLock ();
		}
#pragma warning restore 0169

		static IntPtr id_enterWakeLock;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='enterWakeLock' and count(parameter)=0]"
		[Register ("enterWakeLock", "()V", "GetEnterWakeLockHandler")]
		protected virtual void EnterWakeLock ()
		{
			// Follows the same lookup-then-dispatch pattern as _uploadCallback, with no arguments
			// to marshal.
			if (id_enterWakeLock == IntPtr.Zero)
				id_enterWakeLock = JNIEnv.GetMethodID (class_ref, "enterWakeLock", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_enterWakeLock);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "enterWakeLock", "()V"));
			} finally {
			}
		}

		static Delegate cb_exitWakeLock;
#pragma warning disable 0169
		static Delegate GetExitWakeLockHandler ()
		{
			if (cb_exitWakeLock == null)
				cb_exitWakeLock = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ExitWakeLock);
			return cb_exitWakeLock;
		}

		static void n_ExitWakeLock (IntPtr jnienv, IntPtr native__this)
		{
			BaseHandler __this = global::Java.Lang.Object.GetObject<BaseHandler> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ExitWakeLock ();
		}
#pragma warning restore 0169

		static IntPtr id_exitWakeLock;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='exitWakeLock' and count(parameter)=0]"
		[Register ("exitWakeLock", "()V", "GetExitWakeLockHandler")]
		protected virtual void ExitWakeLock ()
		{
			// Mirrors EnterWakeLock: the ID is looked up once, and the threshold check picks a
			// virtual or a non-virtual call.
			if (id_exitWakeLock == IntPtr.Zero)
				id_exitWakeLock = JNIEnv.GetMethodID (class_ref, "exitWakeLock", "()V");
			try {

				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_exitWakeLock);
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "exitWakeLock", "()V"));
			} finally {
			}
		}
		// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler.ListenersSet']"
		[global::Android.Runtime.Register ("com/localytics/android/BaseHandler$ListenersSet", DoNotGenerateAcw=true)]
		public abstract class ListenersSet : global::Java.Util.HashSet {
			/// <summary>
			/// Class handle for the nested Java class BaseHandler$ListenersSet, a java.util.HashSet
			/// subclass, looked up by its binary name with the $ separator.
			/// </summary>
			internal static new IntPtr java_class_handle;
			internal static new IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/localytics/android/BaseHandler$ListenersSet", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ListenersSet); }
			}

			/// <summary>
			/// Only wraps existing Java objects; no constructor here creates a new Java set.
			/// </summary>
			protected ListenersSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler.ListenersSet']"
		[global::Android.Runtime.Register ("com/localytics/android/BaseHandler$ListenersSet", DoNotGenerateAcw=true)]
		internal class ListenersSetInvoker : ListenersSet {
			/// <summary>
			/// Concrete wrapper used when a Java ListenersSet reaches managed code with no managed
			/// subclass to represent it.
			/// </summary>
			public ListenersSetInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

			protected override global::System.Type ThresholdType {
				get { return typeof (ListenersSetInvoker); }
			}
		}

	}

	// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']"
	[global::Android.Runtime.Register ("com/localytics/android/BaseHandler", DoNotGenerateAcw=true)]
	internal class BaseHandlerInvoker : BaseHandler {
		/// <summary>
		/// Concrete type that wraps a Java BaseHandler with no managed subclass; because its
		/// ThresholdType is itself, the inherited virtual wrappers always take the virtual-call
		/// branch.
		/// </summary>
		public BaseHandlerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseHandlerInvoker); }
		}

		static IntPtr id__deleteUploadedData_I;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_deleteUploadedData' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("_deleteUploadedData", "(I)V", "Get_deleteUploadedData_IHandler")]
		protected override unsafe void _deleteUploadedData (int p0)
		{
			// Unlike the base-class wrappers this always calls virtually: an invoker has no
			// managed override, so dispatch lands on the Java object's real implementation.
			if (id__deleteUploadedData_I == IntPtr.Zero)
				id__deleteUploadedData_I = JNIEnv.GetMethodID (class_ref, "_deleteUploadedData", "(I)V");
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod  (Handle, id__deleteUploadedData_I, __args);
			} finally {
			}
		}

		static IntPtr id__getDataToUpload;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_getDataToUpload' and count(parameter)=0]"
		[Register ("_getDataToUpload", "()Ljava/util/TreeMap;", "Get_getDataToUploadHandler")]
		protected override global::Java.Util.TreeMap _getDataToUpload ()
		{
			if (id__getDataToUpload == IntPtr.Zero)
				id__getDataToUpload = JNIEnv.GetMethodID (class_ref, "_getDataToUpload", "()Ljava/util/TreeMap;");
			try {
				// TransferLocalRef makes the TreeMap wrapper own the local reference that
				// CallObjectMethod returned and release it, so none is left behind.
				return global::Java.Lang.Object.GetObject<global::Java.Util.TreeMap>(JNIEnv.CallObjectMethod (Handle, id__getDataToUpload), JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static IntPtr id__getMaxRowToUpload;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_getMaxRowToUpload' and count(parameter)=0]"
		[Register ("_getMaxRowToUpload", "()I", "Get_getMaxRowToUploadHandler")]
		protected override int _getMaxRowToUpload ()
		{
			if (id__getMaxRowToUpload == IntPtr.Zero)
				id__getMaxRowToUpload = JNIEnv.GetMethodID (class_ref, "_getMaxRowToUpload", "()I");
			try {
				// The int comes back from Java by value, so no reference handling is needed.
				return JNIEnv.CallIntMethod (Handle, id__getMaxRowToUpload);
			} finally {
			}
		}

		static IntPtr id__onUploadCompleted_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseHandler']/method[@name='_onUploadCompleted' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("_onUploadCompleted", "(Ljava/lang/String;)V", "Get_onUploadCompleted_Ljava_lang_String_Handler")]
		protected override unsafe void _onUploadCompleted (string p0)
		{
			if (id__onUploadCompleted_Ljava_lang_String_ == IntPtr.Zero)
				id__onUploadCompleted_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "_onUploadCompleted", "(Ljava/lang/String;)V");
			// The string local reference is released in finally, as in _uploadCallback.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod (Handle, id__onUploadCompleted_Ljava_lang_String_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
