/*
 * Bridges two Java listener interfaces to .NET: one for analytics session and tag events, and one
 * for in-app message display and dismissal. Each interface has an invoker class. It wraps a Java
 * object that implements the interface and forwards C# calls to Java through JNI method IDs cached
 * per instance. Its static n_ methods take calls coming from Java and route them to the managed
 * object behind the handle. Each interface also has an implementor class: a managed object with
 * its own Java peer that turns every incoming callback into a raise of the matching EventHandler
 * field. It passes a stored sender and an EventArgs object holding the callback's arguments. The
 * three EventArgs classes only carry those arguments as read-only properties.
 */
using LocalyticsXamarin.AndroidPatch;
using System;
using System.Collections.Generic;
using System.Collections;
using Android.Runtime;
using Object = Java.Lang.Object;

namespace LocalyticsXamarin.AndroidPatch
{
	/// <summary>
	/// Listener for localytics proxy
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/localytics/androidpatch/IAnalyticsProxyListener", DoNotGenerateAcw=true)]
	internal class IAnalyticsProxyListenerInvoker : global::Java.Lang.Object, IAnalyticsProxyListener
	{

		/// <summary>
		/// Resolved once when the type is first used; Validate checks incoming handles against this
		/// interface class before the base constructor accepts them.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/localytics/androidpatch/IAnalyticsProxyListener");

		/// <summary>
		/// Global reference to the wrapped object's own runtime class, taken in the constructor and
		/// released in Dispose; every method ID below is looked up on it.
		/// </summary>
		IntPtr class_ref;

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IAnalyticsProxyListenerInvoker); }
		}

		/// <summary>
		/// Returns the managed object for a Java handle through the Java.Lang.Object lookup, with
		/// transfer saying who owns the reference.
		/// </summary>
		public static IAnalyticsProxyListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IAnalyticsProxyListener> (handle, transfer);
		}

		/// <summary>
		/// Throws InvalidCastException naming the actual Java class when the handle does not
		/// implement the interface, so a wrong object fails when it is wrapped instead of at a
		/// later method call.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.localytics.androidpatch.IAnalyticsProxyListener"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference before the base dispose and then zeroes it, so a
		/// second Dispose call skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// GetObjectClass returns a local reference valid only during the current JNI frame, so it
		/// is promoted to a global reference that lives as long as this wrapper, and the local one
		/// is freed at once.
		/// </summary>
		public IAnalyticsProxyListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Holds the delegate for the n_ method below once created, so every request returns the
		/// same instance.
		/// </summary>
		static Delegate cb_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
		/// <summary>
		/// Builds the delegate with JNINativeWrapper.CreateDelegate on first request; the Action
		/// type matches the native call shape: JNI environment, this, String, Map, long.
		/// </summary>
		static Delegate GetLocalyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_JHandler ()
		{
			if (cb_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J == null)
				cb_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, long>) n_LocalyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J);
			return cb_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
		}

		/// <summary>
		/// Entry point for a call from Java. It looks up the managed listener behind native__this
		/// and converts the Java String and Map into a .NET string and IDictionary. Both steps use
		/// DoNotTransfer, so the caller's references are not taken over. It then calls the
		/// interface method.
		/// </summary>
		static void n_LocalyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, long p2)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IAnalyticsProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IDictionary<string, string> p1 = global::Android.Runtime.JavaDictionary<string, string>.FromJniHandle (native_p1, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsDidTagEvent (p0, p1, p2);
		}

		/// <summary>
		/// Per-instance cache for the Java method ID, found on class_ref, the object's own class,
		/// at the first call.
		/// </summary>
		IntPtr id_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J;
		/// <summary>
		/// Calls the Java method localyticsDidTagEvent, whose signature
		/// (Ljava/lang/String;Ljava/util/Map;J)V takes a String, a Map and a long and returns
		/// nothing. The string and dictionary become new local references, and all three values go
		/// into a JValue array allocated on the stack.
		/// </summary>
		public unsafe void LocalyticsDidTagEvent (string p0, global::System.Collections.Generic.IDictionary<string, string> p1, long p2)
		{
			if (id_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J == IntPtr.Zero)
				id_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J = JNIEnv.GetMethodID (class_ref, "localyticsDidTagEvent", "(Ljava/lang/String;Ljava/util/Map;J)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p1);
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (native_p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_localyticsDidTagEvent_Ljava_lang_String_Ljava_util_Map_J, __args);
			// Deleting both local references after the call keeps repeated calls from filling the
			// JNI local reference table; p2 is a primitive and needs no cleanup.
			JNIEnv.DeleteLocalRef (native_p0);
			JNIEnv.DeleteLocalRef (native_p1);
		}

		static Delegate cb_localyticsSessionDidOpen_ZZZ;
		static Delegate GetLocalyticsSessionDidOpen_ZZZHandler ()
		{
			if (cb_localyticsSessionDidOpen_ZZZ == null)
				cb_localyticsSessionDidOpen_ZZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool, bool>) n_LocalyticsSessionDidOpen_ZZZ);
			return cb_localyticsSessionDidOpen_ZZZ;
		}

		/// <summary>
		/// Same path as the tag-event callback, but the three booleans arrive as plain values and
		/// need no conversion.
		/// </summary>
		static void n_LocalyticsSessionDidOpen_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IAnalyticsProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsSessionDidOpen (p0, p1, p2);
		}

		IntPtr id_localyticsSessionDidOpen_ZZZ;
		/// <summary>
		/// Signature (ZZZ)V is three booleans returning void; booleans go into JValue slots
		/// directly, so no references are created or deleted.
		/// </summary>
		public unsafe void LocalyticsSessionDidOpen (bool p0, bool p1, bool p2)
		{
			if (id_localyticsSessionDidOpen_ZZZ == IntPtr.Zero)
				id_localyticsSessionDidOpen_ZZZ = JNIEnv.GetMethodID (class_ref, "localyticsSessionDidOpen", "(ZZZ)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_localyticsSessionDidOpen_ZZZ, __args);
		}

		static Delegate cb_localyticsSessionWillClose;
		static Delegate GetLocalyticsSessionWillCloseHandler ()
		{
			if (cb_localyticsSessionWillClose == null)
				cb_localyticsSessionWillClose = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocalyticsSessionWillClose);
			return cb_localyticsSessionWillClose;
		}

		/// <summary>
		/// No arguments, so only the listener lookup is needed before the call.
		/// </summary>
		static void n_LocalyticsSessionWillClose (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IAnalyticsProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsSessionWillClose ();
		}

		IntPtr id_localyticsSessionWillClose;
		/// <summary>
		/// The ()V signature needs no argument array, so CallVoidMethod gets only the handle and
		/// method ID.
		/// </summary>
		public unsafe void LocalyticsSessionWillClose ()
		{
			if (id_localyticsSessionWillClose == IntPtr.Zero)
				id_localyticsSessionWillClose = JNIEnv.GetMethodID (class_ref, "localyticsSessionWillClose", "()V");
			JNIEnv.CallVoidMethod (Handle, id_localyticsSessionWillClose);
		}

		static Delegate cb_localyticsSessionWillOpen_ZZZ;
		static Delegate GetLocalyticsSessionWillOpen_ZZZHandler ()
		{
			if (cb_localyticsSessionWillOpen_ZZZ == null)
				cb_localyticsSessionWillOpen_ZZZ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool, bool, bool>) n_LocalyticsSessionWillOpen_ZZZ);
			return cb_localyticsSessionWillOpen_ZZZ;
		}

		static void n_LocalyticsSessionWillOpen_ZZZ (IntPtr jnienv, IntPtr native__this, bool p0, bool p1, bool p2)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IAnalyticsProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsSessionWillOpen (p0, p1, p2);
		}

		IntPtr id_localyticsSessionWillOpen_ZZZ;
		/// <summary>
		/// Mirrors LocalyticsSessionDidOpen, using the Java method localyticsSessionWillOpen with
		/// the same three-boolean signature.
		/// </summary>
		public unsafe void LocalyticsSessionWillOpen (bool p0, bool p1, bool p2)
		{
			if (id_localyticsSessionWillOpen_ZZZ == IntPtr.Zero)
				id_localyticsSessionWillOpen_ZZZ = JNIEnv.GetMethodID (class_ref, "localyticsSessionWillOpen", "(ZZZ)V");
			JValue* __args = stackalloc JValue [3];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			__args [2] = new JValue (p2);
			JNIEnv.CallVoidMethod (Handle, id_localyticsSessionWillOpen_ZZZ, __args);
		}

	}

	/// <summary>
	/// Carries the tag-event callback's string, string dictionary and long as P0, P1 and P2; the
	/// dictionary is kept as the reference passed in.
	/// </summary>
	public class LocalyticsDidTagEventEventArgs : global::System.EventArgs
	{

		public LocalyticsDidTagEventEventArgs (string p0, global::System.Collections.Generic.IDictionary<string, string> p1, long p2)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}

		string p0;

		public string P0 {
			get { return p0; }
		}

		global::System.Collections.Generic.IDictionary<string, string> p1;

		public global::System.Collections.Generic.IDictionary<string, string> P1 {
			get { return p1; }
		}

		long p2;

		public long P2 {
			get { return p2; }
		}
	}

	/// <summary>
	/// Holds the three booleans of the session-did-open callback in argument order.
	/// </summary>
	public class LocalyticsSessionDidOpenEventArgs : global::System.EventArgs
	{

		public LocalyticsSessionDidOpenEventArgs (bool p0, bool p1, bool p2)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}

		bool p0;

		public bool P0 {
			get { return p0; }
		}

		bool p1;

		public bool P1 {
			get { return p1; }
		}

		bool p2;

		public bool P2 {
			get { return p2; }
		}
	}

	/// <summary>
	/// Same shape as LocalyticsSessionDidOpenEventArgs, filled from the session-will-open callback.
	/// </summary>
	public class LocalyticsSessionWillOpenEventArgs : global::System.EventArgs
	{

		public LocalyticsSessionWillOpenEventArgs (bool p0, bool p1, bool p2)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}

		bool p0;

		public bool P0 {
			get { return p0; }
		}

		bool p1;

		public bool P1 {
			get { return p1; }
		}

		bool p2;

		public bool P2 {
			get { return p2; }
		}
	}

	/// <summary>
	/// Listener for localytics proxy
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/localytics/androidpatch/IAnalyticsProxyListenerImplementor")]
	internal sealed class IAnalyticsProxyListenerImplementor : global::Java.Lang.Object, IAnalyticsProxyListener
	{
		/// <summary>
		/// Object passed as sender to every handler this instance raises; set once in the
		/// constructor.
		/// </summary>
		object sender;

		/// <summary>
		/// Creates a Java object of the class named in RegisterAttribute through its no-argument
		/// constructor, and the base takes ownership of the returned local reference. Calls made on
		/// that Java object reach the methods below.
		/// </summary>
		public IAnalyticsProxyListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/localytics/androidpatch/IAnalyticsProxyListenerImplementor", "()V"),
			global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// Subscribers for the tag event; while it is null, the callback does nothing.
		/// </summary>
		public global::System.EventHandler<global::LocalyticsXamarin.AndroidPatch.LocalyticsDidTagEventEventArgs> LocalyticsDidTagEventHandler;

		public void LocalyticsDidTagEvent (string p0, global::System.Collections.Generic.IDictionary<string, string> p1, long p2)
		{
			// Copying the field to a local first means that a handler removed on another thread
			// between the null check and the call cannot cause a NullReferenceException.
			var __h = LocalyticsDidTagEventHandler;
			if (__h != null)
				__h (sender, new global::LocalyticsXamarin.AndroidPatch.LocalyticsDidTagEventEventArgs (p0, p1, p2));
		}

		/// <summary>
		/// Raised with the three booleans from LocalyticsSessionDidOpen; while unassigned, the
		/// callback is ignored.
		/// </summary>
		public global::System.EventHandler<global::LocalyticsXamarin.AndroidPatch.LocalyticsSessionDidOpenEventArgs> LocalyticsSessionDidOpenHandler;

		public void LocalyticsSessionDidOpen (bool p0, bool p1, bool p2)
		{
			var __h = LocalyticsSessionDidOpenHandler;
			if (__h != null)
				__h (sender, new global::LocalyticsXamarin.AndroidPatch.LocalyticsSessionDidOpenEventArgs (p0, p1, p2));
		}

		public global::System.EventHandler LocalyticsSessionWillCloseHandler;

		/// <summary>
		/// Has no arguments, so handlers get a fresh empty EventArgs.
		/// </summary>
		public void LocalyticsSessionWillClose ()
		{
			var __h = LocalyticsSessionWillCloseHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler<global::LocalyticsXamarin.AndroidPatch.LocalyticsSessionWillOpenEventArgs> LocalyticsSessionWillOpenHandler;

		public void LocalyticsSessionWillOpen (bool p0, bool p1, bool p2)
		{
			var __h = LocalyticsSessionWillOpenHandler;
			if (__h != null)
				__h (sender, new global::LocalyticsXamarin.AndroidPatch.LocalyticsSessionWillOpenEventArgs (p0, p1, p2));
		}

		/// <summary>
		/// True only when all four handler fields are null, so no callback of this instance would
		/// reach any subscriber; passing null for value throws NullReferenceException.
		/// </summary>
		internal static bool __IsEmpty (IAnalyticsProxyListenerImplementor value)
		{
			return value.LocalyticsDidTagEventHandler == null && value.LocalyticsSessionDidOpenHandler == null && value.LocalyticsSessionWillCloseHandler == null && value.LocalyticsSessionWillOpenHandler == null;
		}
	}

	/// <summary>
	/// Listener for localytics messaging proxy
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/localytics/androidpatch/IMessagingProxyListener", DoNotGenerateAcw=true)]
	internal class IMessagingProxyListenerInvoker : global::Java.Lang.Object, IMessagingProxyListener
	{

		static IntPtr java_class_ref = JNIEnv.FindClass ("com/localytics/androidpatch/IMessagingProxyListener");

		IntPtr class_ref;

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IMessagingProxyListenerInvoker); }
		}

		public static IMessagingProxyListener GetObject (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IMessagingProxyListener> (handle, transfer);
		}

		/// <summary>
		/// Rejects handles whose Java object does not implement IMessagingProxyListener, naming the
		/// actual class in the InvalidCastException.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!global::Android.Runtime.JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
						global::Android.Runtime.JNIEnv.GetClassNameFromInstance (handle), "com.localytics.androidpatch.IMessagingProxyListener"));
			return handle;
		}

		/// <summary>
		/// Releases the class reference as the analytics invoker does, zeroing it so a repeat call
		/// skips the delete.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				global::Android.Runtime.JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		/// <summary>
		/// Promotes the object's class to a global reference and frees the local one, since the
		/// lazily found method IDs below depend on it.
		/// </summary>
		public IMessagingProxyListenerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		static Delegate cb_localyticsDidDismissInAppMessage;
		static Delegate GetLocalyticsDidDismissInAppMessageHandler ()
		{
			if (cb_localyticsDidDismissInAppMessage == null)
				cb_localyticsDidDismissInAppMessage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocalyticsDidDismissInAppMessage);
			return cb_localyticsDidDismissInAppMessage;
		}

		/// <summary>
		/// Java-to-.NET entry for the did-dismiss callback; the listener is found without taking
		/// ownership of native__this.
		/// </summary>
		static void n_LocalyticsDidDismissInAppMessage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IMessagingProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsDidDismissInAppMessage ();
		}

		IntPtr id_localyticsDidDismissInAppMessage;
		/// <summary>
		/// All four messaging methods share the ()V signature, so each differs only in the Java
		/// method name and its cached ID.
		/// </summary>
		public unsafe void LocalyticsDidDismissInAppMessage ()
		{
			if (id_localyticsDidDismissInAppMessage == IntPtr.Zero)
				id_localyticsDidDismissInAppMessage = JNIEnv.GetMethodID (class_ref, "localyticsDidDismissInAppMessage", "()V");
			JNIEnv.CallVoidMethod (Handle, id_localyticsDidDismissInAppMessage);
		}

		static Delegate cb_localyticsDidDisplayInAppMessage;
		static Delegate GetLocalyticsDidDisplayInAppMessageHandler ()
		{
			if (cb_localyticsDidDisplayInAppMessage == null)
				cb_localyticsDidDisplayInAppMessage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocalyticsDidDisplayInAppMessage);
			return cb_localyticsDidDisplayInAppMessage;
		}

		static void n_LocalyticsDidDisplayInAppMessage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IMessagingProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsDidDisplayInAppMessage ();
		}

		IntPtr id_localyticsDidDisplayInAppMessage;
		public unsafe void LocalyticsDidDisplayInAppMessage ()
		{
			if (id_localyticsDidDisplayInAppMessage == IntPtr.Zero)
				id_localyticsDidDisplayInAppMessage = JNIEnv.GetMethodID (class_ref, "localyticsDidDisplayInAppMessage", "()V");
			JNIEnv.CallVoidMethod (Handle, id_localyticsDidDisplayInAppMessage);
		}

		static Delegate cb_localyticsWillDismissInAppMessage;
		static Delegate GetLocalyticsWillDismissInAppMessageHandler ()
		{
			if (cb_localyticsWillDismissInAppMessage == null)
				cb_localyticsWillDismissInAppMessage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocalyticsWillDismissInAppMessage);
			return cb_localyticsWillDismissInAppMessage;
		}

		static void n_LocalyticsWillDismissInAppMessage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IMessagingProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsWillDismissInAppMessage ();
		}

		IntPtr id_localyticsWillDismissInAppMessage;
		public unsafe void LocalyticsWillDismissInAppMessage ()
		{
			if (id_localyticsWillDismissInAppMessage == IntPtr.Zero)
				id_localyticsWillDismissInAppMessage = JNIEnv.GetMethodID (class_ref, "localyticsWillDismissInAppMessage", "()V");
			JNIEnv.CallVoidMethod (Handle, id_localyticsWillDismissInAppMessage);
		}

		static Delegate cb_localyticsWillDisplayInAppMessage;
		static Delegate GetLocalyticsWillDisplayInAppMessageHandler ()
		{
			if (cb_localyticsWillDisplayInAppMessage == null)
				cb_localyticsWillDisplayInAppMessage = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_LocalyticsWillDisplayInAppMessage);
			return cb_localyticsWillDisplayInAppMessage;
		}

		static void n_LocalyticsWillDisplayInAppMessage (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<LocalyticsXamarin.AndroidPatch.IMessagingProxyListener> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
			__this.LocalyticsWillDisplayInAppMessage ();
		}

		IntPtr id_localyticsWillDisplayInAppMessage;
		public unsafe void LocalyticsWillDisplayInAppMessage ()
		{
			if (id_localyticsWillDisplayInAppMessage == IntPtr.Zero)
				id_localyticsWillDisplayInAppMessage = JNIEnv.GetMethodID (class_ref, "localyticsWillDisplayInAppMessage", "()V");
			JNIEnv.CallVoidMethod (Handle, id_localyticsWillDisplayInAppMessage);
		}

	}

	/// <summary>
	/// Listener for localytics messaging proxy
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/localytics/androidpatch/IMessagingProxyListenerImplementor")]
	internal sealed class IMessagingProxyListenerImplementor : global::Java.Lang.Object, IMessagingProxyListener
	{
		/// <summary>
		/// Passed as sender to all four messaging handlers.
		/// </summary>
		object sender;

		public IMessagingProxyListenerImplementor (object sender) : base (
			global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/localytics/androidpatch/IMessagingProxyListenerImplementor", "()V"),
			global::Android.Runtime.JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

		public global::System.EventHandler LocalyticsDidDismissInAppMessageHandler;

		public void LocalyticsDidDismissInAppMessage ()
		{
			// The local copy guards against a handler being removed between the null check and the
			// invocation.
			var __h = LocalyticsDidDismissInAppMessageHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler LocalyticsDidDisplayInAppMessageHandler;

		public void LocalyticsDidDisplayInAppMessage ()
		{
			var __h = LocalyticsDidDisplayInAppMessageHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		public global::System.EventHandler LocalyticsWillDismissInAppMessageHandler;

		public void LocalyticsWillDismissInAppMessage ()
		{
			var __h = LocalyticsWillDismissInAppMessageHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// Last of the four messaging handlers that __IsEmpty checks.
		/// </summary>
		public global::System.EventHandler LocalyticsWillDisplayInAppMessageHandler;

		public void LocalyticsWillDisplayInAppMessage ()
		{
			var __h = LocalyticsWillDisplayInAppMessageHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when none of the four messaging handlers has a subscriber.
		/// </summary>
		internal static bool __IsEmpty (IMessagingProxyListenerImplementor value)
		{
			return value.LocalyticsDidDismissInAppMessageHandler == null && value.LocalyticsDidDisplayInAppMessageHandler == null && value.LocalyticsWillDismissInAppMessageHandler == null && value.LocalyticsWillDisplayInAppMessageHandler == null;
		}
	}
}
