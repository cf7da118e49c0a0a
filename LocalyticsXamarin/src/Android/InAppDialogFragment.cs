/*
 * Exposes Java classes from the com/localytics/android package to C# as managed wrappers. The
 * wrapped classes are a dialog fragment, its nested dialog, a close-button view, a web view with
 * its client, and an enum of link-handling actions. Each wrapper finds its Java class on first use
 * through JNIEnv.FindClass and keeps that handle in a static field. Method and field IDs are also
 * looked up once and cached in statics. Calls go through JNI, and returned Java references are
 * turned back into managed wrappers by GetObject, which takes over the local reference.
 */
using System;
using Android.OS;
using Android.Runtime;

namespace LocalyticsXamarin.Android {

	/// <summary>
	/// Binds this type to the existing Java class; DoNotGenerateAcw tells the build not to generate
	/// a Java callable wrapper, so the Java class itself is used.
	/// </summary>
	[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment", DoNotGenerateAcw=true)]
	public sealed class InAppDialogFragment : global::Android.Support.V4.App.DialogFragment {

		/// <summary>
		/// Class handle shared by every instance, filled in by FindClass on the first read of
		/// class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// JNI ID of the Java no-argument constructor, looked up the first time the exact type is
		/// constructed.
		/// </summary>
		static IntPtr id_ctor;
		static IntPtr id_setCallbacks_Landroid_util_SparseArray_;

		/// <summary>
		/// FindClass returns the handle already held in java_class_handle, or looks the class up
		/// and stores it through the ref argument.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment", ref java_class_handle);
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the binding base class which Java class and
		/// managed type this wrapper stands for.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (InAppDialogFragment); }
		}

		/// <summary>
		/// Wraps a Java object that already exists; transfer decides whether this wrapper takes
		/// over the given JNI reference.
		/// </summary>
		internal InAppDialogFragment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register(".ctor", "()V", "")]
		public InAppDialogFragment() : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already bound to this wrapper, so no second
			// one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// When the runtime type differs from this type, the Java object is built from that
				// type and the "()V" signature rather than from the cached constructor ID.
				if (GetType () != typeof (InAppDialogFragment)) {
					SetHandle (
							global::Android.Runtime.JNIEnv.StartCreateInstance (GetType (), "()V"),
							JniHandleOwnership.TransferLocalRef);
					// StartCreateInstance only allocates the Java object, and FinishCreateInstance
					// runs its constructor, so both calls are needed and must run in this order.
					global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				// The constructor ID is resolved once against class_ref and reused by every later
				// construction.
				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// TransferLocalRef lets the wrapper take the local reference returned by
				// StartCreateInstance as its own handle.
				SetHandle (
						global::Android.Runtime.JNIEnv.StartCreateInstance (class_ref, id_ctor),
						JniHandleOwnership.TransferLocalRef);
				global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, 
                                                             class_ref, 
                                                             id_ctor);
			} finally {
			}
		}

		/// <summary>
		/// Maps to the Java setCallbacks, which takes a SparseArray and returns an
		/// InAppDialogFragment, so calls can be chained.
		/// </summary>
		[global::Android.Runtime.Register("setCallbacks", "(Landroid/util/SparseArray;)Lcom/localytics/android/InAppDialogFragment;", "")]
		public unsafe global::LocalyticsXamarin.Android.InAppDialogFragment SetCallbacks(global::Android.Util.SparseArray p0)
		{
			// The method ID is resolved on the first call and cached for later calls.
			if (id_setCallbacks_Landroid_util_SparseArray_ == IntPtr.Zero)
				id_setCallbacks_Landroid_util_SparseArray_ = JNIEnv.GetMethodID (class_ref, "setCallbacks", "(Landroid/util/SparseArray;)Lcom/localytics/android/InAppDialogFragment;");
			try {
				// One stack-allocated JValue per Java argument, so nothing has to be freed after
				// the call.
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// CallObjectMethod yields a local reference, which GetObject wraps with
				// TransferLocalRef; a null Java result comes back as null.
				return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.InAppDialogFragment> (JNIEnv.CallObjectMethod  (Handle, id_setCallbacks_Landroid_util_SparseArray_, __args), JniHandleOwnership.TransferLocalRef);
			} finally {
			}

		}

		#region Nested Classes
		/// <summary>
		/// Wraps the nested Java dialog class and offers only binding plumbing and further nested
		/// types.
		/// </summary>
		[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment$MarketingDialog", DoNotGenerateAcw=true)]
		public sealed class MarketingDialog : global::Android.App.Dialog {

			internal static IntPtr java_class_handle;

			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment$MarketingDialog", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (MarketingDialog); }
			}

			/// <summary>
			/// Internal handle constructor only, so instances reach C# as wrappers around Java
			/// objects.
			/// </summary>
			internal MarketingDialog (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			#region Nested Classes

			/// <summary>
			/// Wraps the dialog's close-button view; its only bound method is Release.
			/// </summary>
			[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment$MarketingDialog$CloseButton", DoNotGenerateAcw=true)]
			public sealed class CloseButton : global::Android.Views.View {

				internal static IntPtr java_class_handle;
				/// <summary>
				/// JNI ID of release, cached after the first call.
				/// </summary>
				static IntPtr id_release;

				internal static IntPtr class_ref {
					get {
						return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment$MarketingDialog$CloseButton", ref java_class_handle);
					}
				}

				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				protected override global::System.Type ThresholdType {
					get { return typeof (CloseButton); }
				}

				internal CloseButton (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				[global::Android.Runtime.Register("release", "()V", "")]
				public void Release ()
				{
					// Looked up with the "()V" signature: no arguments and no return value.
					if (id_release == IntPtr.Zero)
						id_release = JNIEnv.GetMethodID (class_ref, "release", "()V");
					try {
						// Runs release on the Java object held by this wrapper's handle.
						JNIEnv.CallVoidMethod  (Handle, id_release);
					} finally {
					}
				}

			}
			

			/// <summary>
			/// Wraps the dialog's web view, a subclass of Android's WebView.
			/// </summary>
			[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment$MarketingDialog$MarketingWebView", DoNotGenerateAcw=true)]
			public sealed class MarketingWebView : global::Android.Webkit.WebView {

				internal static IntPtr java_class_handle;

				internal static IntPtr class_ref {
					get {
						return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment$MarketingDialog$MarketingWebView", ref java_class_handle);
					}
				}

				protected override IntPtr ThresholdClass {
					get { return class_ref; }
				}

				protected override global::System.Type ThresholdType {
					get { return typeof (MarketingWebView); }
				}

				internal MarketingWebView (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

				#region Nested Classes

				/// <summary>
				/// Wraps the web view's client and adds nothing beyond the inherited WebViewClient
				/// members.
				/// </summary>
				[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment$MarketingDialog$MarketingWebView$MarketingWebViewClient", DoNotGenerateAcw=true)]
				public sealed class MarketingWebViewClient : global::Android.Webkit.WebViewClient {

					internal static IntPtr java_class_handle;

					internal static IntPtr class_ref {
						get {
							return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment$MarketingDialog$MarketingWebView$MarketingWebViewClient", ref java_class_handle);
						}
					}

					protected override IntPtr ThresholdClass {
						get { return class_ref; }
					}

					protected override global::System.Type ThresholdType {
						get { return typeof (MarketingWebViewClient); }
					}

					/// <summary>
					/// Like the other nested wrappers, it can only wrap an existing Java object.
					/// </summary>
					internal MarketingWebViewClient (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
				}
				
				#endregion
			}
			#endregion
		}
		

		/// <summary>
		/// Wraps a Java enum whose four constants are read from the Java class's static fields.
		/// </summary>
		[global::Android.Runtime.Register("com/localytics/android/InAppDialogFragment$ProtocolHandleAction", DoNotGenerateAcw=true)]
		public sealed class ProtocolHandleAction : global::Java.Lang.Enum {

			/// <summary>
			/// Static field IDs, one per constant, each resolved the first time its property is
			/// read.
			/// </summary>
			static IntPtr DO_NOT_OPEN_jfieldId;
			static IntPtr OPENING_EXTERNAL_jfieldId;
			static IntPtr OPENING_INTERNAL_jfieldId;
			static IntPtr PROTOCOL_UNMATCHED_jfieldId;
			internal static IntPtr java_class_handle;

			[global::Android.Runtime.Register("DO_NOT_OPEN")]
			public static global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction DoNotOpen {
				get {
					if (DO_NOT_OPEN_jfieldId == IntPtr.Zero)
						DO_NOT_OPEN_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "DO_NOT_OPEN", "Lcom/localytics/android/InAppDialogFragment$ProtocolHandleAction;");
					// Every read fetches the static field anew, and GetObject turns the returned
					// local reference into a managed wrapper.
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, DO_NOT_OPEN_jfieldId);
					return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register("OPENING_EXTERNAL")]
			public static global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction OpeningExternal {
				get {
					if (OPENING_EXTERNAL_jfieldId == IntPtr.Zero)
						OPENING_EXTERNAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OPENING_EXTERNAL", "Lcom/localytics/android/InAppDialogFragment$ProtocolHandleAction;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OPENING_EXTERNAL_jfieldId);
					return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register("OPENING_INTERNAL")]
			public static global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction OpeningInternal {
				get {
					if (OPENING_INTERNAL_jfieldId == IntPtr.Zero)
						OPENING_INTERNAL_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "OPENING_INTERNAL", "Lcom/localytics/android/InAppDialogFragment$ProtocolHandleAction;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, OPENING_INTERNAL_jfieldId);
					return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register("PROTOCOL_UNMATCHED")]
			public static global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction ProtocolUnmatched {
				get {
					if (PROTOCOL_UNMATCHED_jfieldId == IntPtr.Zero)
						PROTOCOL_UNMATCHED_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "PROTOCOL_UNMATCHED", "Lcom/localytics/android/InAppDialogFragment$ProtocolHandleAction;");
					IntPtr __ret = JNIEnv.GetStaticObjectField (class_ref, PROTOCOL_UNMATCHED_jfieldId);
					return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.InAppDialogFragment.ProtocolHandleAction> (__ret, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Resolves the enum class the same way as the outer class, with its own cached handle.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return JNIEnv.FindClass ("com/localytics/android/InAppDialogFragment$ProtocolHandleAction", ref java_class_handle);
				}
			}

			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (ProtocolHandleAction); }
			}

			/// <summary>
			/// Enum values are never built in C#; they only come from the Java fields above or from
			/// Java results.
			/// </summary>
			internal ProtocolHandleAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		}
		#endregion
	}
}
