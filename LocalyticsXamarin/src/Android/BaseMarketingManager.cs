/*
 * Binds the Java class com/localytics/android/BaseMarketingManager so managed code can subclass
 * it, construct it from an ILocalyticsDao, and read or replace its two protected object fields
 * through JNI. The constructor creates the Java peer and attaches its handle. The field properties
 * then work on that handle, using field IDs looked up once and reused. BaseMarketingManagerInvoker
 * wraps Java instances that arrive without a managed subclass.
 */
using System;
using Android.Runtime;

namespace LocalyticsXamarin.Android {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseMarketingManager']"
	[global::Android.Runtime.Register ("com/localytics/android/BaseMarketingManager", DoNotGenerateAcw=true)]
	public abstract class BaseMarketingManager : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI field IDs, zero until the matching property is first used.
		/// </summary>
		static IntPtr mLocalyticsDao_jfieldId;
		static IntPtr mProvider_jfieldId;
		internal static new IntPtr java_class_handle;
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/localytics/android/BaseMarketingManager", ref java_class_handle);
			}
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseMarketingManager); }
		}

		protected BaseMarketingManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_ctor_Lcom_localytics_android_LocalyticsDao_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseMarketingManager']/constructor[@name='BaseMarketingManager' and count(parameter)=1 and parameter[1][@type='com.localytics.android.LocalyticsDao']]"
		[Register (".ctor", "(Lcom/localytics/android/LocalyticsDao;)V", "")]
		public unsafe BaseMarketingManager (global::LocalyticsXamarin.Android.ILocalyticsDao p0)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call starts with no handle; a nonzero one means a Java peer is already
			// attached, so the body returns without creating a second Java object.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				// For a managed subclass, the Java object is created from the subclass's own Java
				// type, so Java calls to overridden methods come back to managed code.
				// StartCreateInstance allocates it and FinishCreateInstance runs the
				// (LocalyticsDao)V constructor on the new handle.
				if (GetType () != typeof (BaseMarketingManager)) {
					SetHandle (
							JNIEnv.StartCreateInstance (GetType (), "(Lcom/localytics/android/LocalyticsDao;)V", __args),
							JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "(Lcom/localytics/android/LocalyticsDao;)V", __args);
					return;
				}

				// Otherwise the Java class itself is constructed through its <init> method ID,
				// which is cached after the first lookup.
				if (id_ctor_Lcom_localytics_android_LocalyticsDao_ == IntPtr.Zero)
					id_ctor_Lcom_localytics_android_LocalyticsDao_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Lcom/localytics/android/LocalyticsDao;)V");
				SetHandle (
						JNIEnv.StartCreateInstance (class_ref, id_ctor_Lcom_localytics_android_LocalyticsDao_, __args),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Lcom_localytics_android_LocalyticsDao_, __args);
			} finally {
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseMarketingManager']/field[@name='mLocalyticsDao']"
		[Register ("mLocalyticsDao")]
		protected global::LocalyticsXamarin.Android.ILocalyticsDao MLocalyticsDao {
			get {
				if (mLocalyticsDao_jfieldId == IntPtr.Zero)
					mLocalyticsDao_jfieldId = JNIEnv.GetFieldID (class_ref, "mLocalyticsDao", "Lcom/localytics/android/LocalyticsDao;");
				// GetObjectField returns a new local reference; TransferLocalRef lets the returned
				// wrapper own and release it.
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mLocalyticsDao_jfieldId);
				return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.ILocalyticsDao>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mLocalyticsDao_jfieldId == IntPtr.Zero)
					mLocalyticsDao_jfieldId = JNIEnv.GetFieldID (class_ref, "mLocalyticsDao", "Lcom/localytics/android/LocalyticsDao;");
				// The local reference only carries the value into SetField, and the Java field
				// holds its own reference, so the local one is deleted in finally, even when
				// SetField throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mLocalyticsDao_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.localytics.android']/class[@name='BaseMarketingManager']/field[@name='mProvider']"
		[Register ("mProvider")]
		protected global::LocalyticsXamarin.Android.BaseProvider MProvider {
			get {
				if (mProvider_jfieldId == IntPtr.Zero)
					mProvider_jfieldId = JNIEnv.GetFieldID (class_ref, "mProvider", "Lcom/localytics/android/BaseProvider;");
				IntPtr __ret = JNIEnv.GetObjectField (Handle, mProvider_jfieldId);
				return global::Java.Lang.Object.GetObject<global::LocalyticsXamarin.Android.BaseProvider>(__ret, JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (mProvider_jfieldId == IntPtr.Zero)
					mProvider_jfieldId = JNIEnv.GetFieldID (class_ref, "mProvider", "Lcom/localytics/android/BaseProvider;");
				// Handled the same way as MLocalyticsDao, with the field typed BaseProvider.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetField (Handle, mProvider_jfieldId, native_value);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}

	[global::Android.Runtime.Register ("com/localytics/android/BaseMarketingManager", DoNotGenerateAcw=true)]
	internal class BaseMarketingManagerInvoker : BaseMarketingManager {
		/// <summary>
		/// Wraps an existing Java BaseMarketingManager; naming this class as ThresholdType marks
		/// the instance as a plain peer.
		/// </summary>
		public BaseMarketingManagerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		protected override global::System.Type ThresholdType {
			get { return typeof (BaseMarketingManagerInvoker); }
		}

	}
}
