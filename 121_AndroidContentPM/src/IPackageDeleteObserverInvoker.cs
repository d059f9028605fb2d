/*
 * Bridges the Java package-deletion callback interface into .NET in both directions. The interface
 * declares the single callback. The invoker class wraps an existing Java object handle so managed
 * code can call its packageDeleted and asBinder methods through JNI, looking up method IDs lazily
 * against a per-instance global class reference. The static handler getters and n_ methods run the
 * other way: they give the runtime a cached delegate that, when Java calls into a managed
 * implementation, resolves the managed peer from the raw handle, converts the arguments and
 * forwards the call. The constructor must finish before any call, because it creates the class
 * reference that the method ID lookups need.
 */
using System;
using Android.OS;
using Android.Runtime;
using Java.Interop;

namespace Android.Content.PM {

	/// <summary>
	/// <para>Callback class for receiving progress reports when
	///  <c>IPackageManager#deletePackage</c>
	/// is invoked.</para>
	/// <para><para>  @hide </para></para>
	/// </summary>
	/// <java-name>
	/// android/content/pm/IPackageDeleteObserver
	/// </java-name>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1711", Justification = "Family name must match Java counterpart.")]
	[Register ("android/content/pm/IPackageDeleteObserver", "", "Android.Content.PM.IPackageDeleteObserverInvoker")]
	public interface IPackageDeleteObserver : global::Android.OS.IInterface, IJavaObject, IDisposable, IJavaPeerable {

		/// <summary>
		/// <para>Called when the deletion of a package has completed.</para>
		/// </summary>
		/// <java-name>
		/// packageDeleted
		/// </java-name>
		[Register ("packageDeleted", "(Ljava/lang/String;I)V", "GetPackageDeleted_Ljava_lang_String_IHandler:Android.Content.PM.IPackageDeleteObserverInvoker, IxroRen")]
		void PackageDeleted (string? p0, int p1);
	}

	[Register ("android/content/pm/IPackageDeleteObserver", DoNotGenerateAcw=true)]
	internal class IPackageDeleteObserverInvoker : global::Java.Lang.Object, global::Android.Content.PM.IPackageDeleteObserver {

		/// <summary>
		/// Global reference to the runtime class of the wrapped object, which may differ from the
		/// interface class. It is created in the constructor, used for every method ID lookup and
		/// returned as ThresholdClass, and it is released in Dispose.
		/// </summary>
		nint  class_ref;

		static readonly JniPeerMembers _members = new XAPeerMembers ("android/content/pm/IPackageDeleteObserver", typeof (IPackageDeleteObserverInvoker));

		/// <summary>
		/// Handle of the interface class itself, resolved through _members; Validate uses it to
		/// check that an incoming object implements the interface.
		/// </summary>
		static nint java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Delegates to Java.Lang.Object.GetObject with the caller's ownership transfer and asserts
		/// the result non-null without checking it here.
		/// </summary>
		public static global::Android.Content.PM.IPackageDeleteObserver GetObject (nint handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Android.Content.PM.IPackageDeleteObserver> (handle, transfer)!;
		}

		/// <summary>
		/// Runs as the base-constructor argument, so a handle whose object does not implement the
		/// Java interface throws InvalidCastException naming its actual class before any wrapper
		/// state exists.
		/// </summary>
		static nint Validate (nint handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException ($"Unable to convert instance of type '{JNIEnv.GetClassNameFromInstance (handle)}' to type 'android.content.pm.IPackageDeleteObserver'.");
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// The zero check and the reset that follows make Dispose repeatable: the global
			// reference is deleted once, and a second call finds zero and skips it.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IPackageDeleteObserverInvoker (nint handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference that is valid only in the current JNI
			// frame, so it is promoted to a global reference for the object's lifetime and the
			// local one is freed at once.
			var c = JNIEnv.GetObjectClass (Handle);
			class_ref = JNIEnv.NewGlobalRef (c);
			JNIEnv.DeleteLocalRef (c);
		}

		static Delegate? cb_packageDeleted_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// The delegate is built on the first request and reused on every later one; the runtime
		/// reaches this method through the name given in the interface's Register attribute.
		/// </summary>
		static Delegate GetPackageDeleted_Ljava_lang_String_IHandler ()
		{
			if (cb_packageDeleted_Ljava_lang_String_I == null) {
				cb_packageDeleted_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_PackageDeleted_Ljava_lang_String_I);
			}

			return cb_packageDeleted_Ljava_lang_String_I;
		}

		/// <summary>
		/// Both handles are borrowed from the Java caller (DoNotTransfer), so nothing is released
		/// here; the string is copied into a managed string before the call is forwarded.
		/// </summary>
		static void n_PackageDeleted_Ljava_lang_String_I (nint jnienv, nint native__this, nint native_p0, int p1)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.IPackageDeleteObserver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PackageDeleted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Per-instance cache of the packageDeleted method ID; zero means it has not been looked up
		/// yet against class_ref.
		/// </summary>
		IntPtr id_packageDeleted_Ljava_lang_String_I;

		public unsafe void PackageDeleted (string? p0, int p1)
		{
			if (id_packageDeleted_Ljava_lang_String_I == IntPtr.Zero)
				id_packageDeleted_Ljava_lang_String_I = JNIEnv.GetMethodID (class_ref, "packageDeleted", "(Ljava/lang/String;I)V");

			// The managed string becomes a new Java local reference, which is deleted once the
			// call returns.
			var native_p0 = JNIEnv.NewString (p0);
			// Two argument slots, filled in the order of the (Ljava/lang/String;I)V signature: the
			// string handle first, then the int.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (native_p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod (Handle, id_packageDeleted_Ljava_lang_String_I, __args);
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate? cb_asBinder;
#pragma warning disable 0169
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null) {
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			}

			return cb_asBinder;
		}

		/// <summary>
		/// The managed AsBinder result is turned into a new local JNI handle, which is returned to
		/// the Java caller.
		/// </summary>
		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.IPackageDeleteObserver> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		IntPtr id_asBinder;
		public global::Android.OS.IBinder? AsBinder ()
		{
			if (id_asBinder == IntPtr.Zero)
				id_asBinder = JNIEnv.GetMethodID (class_ref, "asBinder", "()Landroid/os/IBinder;");
			// CallObjectMethod returns a fresh local reference; TransferLocalRef hands it to the
			// returned peer, so it is not deleted here.
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (JNIEnv.CallObjectMethod  (Handle, id_asBinder), JniHandleOwnership.TransferLocalRef);
		}

	}
}
