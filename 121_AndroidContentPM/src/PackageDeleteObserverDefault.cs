/*
 * Provides a concrete, overridable managed peer of the Java Default nested class of the
 * package-deletion callback interface. Managed calls to AsBinder and PackageDeleted are sent as
 * virtual Java calls through the _members table. Java calls into managed code arrive through the
 * cached handler delegates, which find the managed peer and call its virtual method, so a subclass
 * override sees calls from either side. The public constructor creates the Java object only when
 * no handle is set yet, and the protected one adopts an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Android.Content.PM {

	/// <summary>
	/// Metadata.xml XPath class reference: path="/api/package[@name='android.content.pm']/interface[@name='IPackageDeleteObserver.Default']"
	/// </summary>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1711", Justification = "Family name must match Java counterpart.")]
	[Register ("android/content/pm/IPackageDeleteObserver$Default", DoNotGenerateAcw=true)]
	public class PackageDeleteObserverDefault : global::Java.Lang.Object, global::Android.Content.PM.IPackageDeleteObserver {
		static Delegate? cb_asBinder;
#pragma warning disable 0169
		/// <summary>
		/// Builds the native-callable delegate for asBinder on the first request and returns the
		/// same instance afterwards.
		/// </summary>
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null) {
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			}

			return cb_asBinder;
		}

		/// <summary>
		/// The peer handle is borrowed (DoNotTransfer); the managed result goes back to Java as a
		/// new local handle.
		/// </summary>
		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Content.PM.PackageDeleteObserverDefault __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.PackageDeleteObserverDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		static Delegate? cb_packageDeleted_Ljava_lang_String_I;
#pragma warning disable 0169
		static Delegate GetPackageDeleted_Ljava_lang_String_IHandler ()
		{
			if (cb_packageDeleted_Ljava_lang_String_I == null) {
				cb_packageDeleted_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_PackageDeleted_Ljava_lang_String_I);
			}

			return cb_packageDeleted_Ljava_lang_String_I;
		}

		static void n_PackageDeleted_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_packageName, int returnCode)
		{
			global::Android.Content.PM.PackageDeleteObserverDefault __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.PackageDeleteObserverDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? packageName = JNIEnv.GetString (native_packageName, JniHandleOwnership.DoNotTransfer);
			// The null-forgiving operator only silences the compiler: a null Java string still
			// arrives as null, even though the parameter is declared non-nullable.
			__this.PackageDeleted (packageName!, returnCode);
		}
#pragma warning restore 0169

		/// <summary>
		/// Member table keyed by the $Default Java class name; every virtual invocation,
		/// ThresholdClass and class_ref resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/content/pm/IPackageDeleteObserver$Default", typeof (PackageDeleteObserverDefault));

		[Register (".ctor", "()V", "")]
		public unsafe PackageDeleteObserverDefault () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already present, the Java object exists and creation is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Creation takes three steps in a fixed order. StartCreateInstance builds the Java
			// object for the runtime type GetType(), SetHandle takes ownership of the returned
			// local reference, and FinishCreateInstance then receives this with its handle already
			// set.
			var o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		protected PackageDeleteObserverDefault (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <java-name>
		/// asBinder
		/// </java-name>
		[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe global::Android.OS.IBinder? AsBinder ()
		{
			const string __id = "asBinder.()Landroid/os/IBinder;";
			// Virtual invocation by the id string "name.signature"; the returned local reference
			// is transferred to the resulting peer.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// <para>Called when the deletion of a package has completed.</para>
		/// </summary>
		/// <java-name>
		/// packageDeleted
		/// </java-name>
		[Register ("packageDeleted", "(Ljava/lang/String;I)V", "GetPackageDeleted_Ljava_lang_String_IHandler")]
		public virtual unsafe void PackageDeleted (string packageName, int returnCode)
		{
			const string __id = "packageDeleted.(Ljava/lang/String;I)V";

			// Creates a Java local reference for the name, and the finally block deletes it even
			// if the Java call throws.
			var native_packageName = JNIEnv.NewString (packageName);
			try {
				var __args = stackalloc JniArgumentValue[2];
				__args [0] = new JniArgumentValue (native_packageName);
				// Slots follow the signature order: the string handle, then the return code.
				__args [1] = new JniArgumentValue (returnCode);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_packageName);
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Hides the inherited class_ref and returns the $Default class handle, the same value that
		/// ThresholdClass reports.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}
	}
}
