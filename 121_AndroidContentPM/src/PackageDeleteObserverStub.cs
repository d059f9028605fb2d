/*
 * Provides a managed base for Binder-backed implementations of the package-deletion callback,
 * mirroring the Java Stub nested class. It derives from Binder and exposes the interface
 * descriptor constant. It also wraps the Java static helpers asInterface, getDefaultImpl and
 * setDefaultImpl, which convert a binder to the interface and read or set a fallback
 * implementation. Subclasses supply PackageDeleted. Java calls to packageDeleted, asBinder and
 * onTransact arrive through cached handler delegates, which resolve the managed peer and call its
 * member, so overrides take part. Outgoing managed calls go through the _members table keyed by
 * the Stub class name, and the constructor creates the Java object before any of them can use the
 * handle.
 */
using System;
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
	/// android/content/pm/IPackageDeleteObserver$Stub
	/// </java-name>
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute ("CodeQuality", "CA1711", Justification = "Family name must match Java counterpart.")]
	[Register ("android/content/pm/IPackageDeleteObserver$Stub", DoNotGenerateAcw=true)]
	public abstract class PackageDeleteObserverStub : global::Android.OS.Binder, global::Android.Content.PM.IPackageDeleteObserver {
		/// <summary>
		/// Registered against the Java DESCRIPTOR field, so its text must stay equal to the Java
		/// interface name shown.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1707:Identifiers should not contain underscores", Justification = "Field name must match Java.")]
		[Register ("DESCRIPTOR")]
		public const string Descriptor = (string) "android.content.pm.IPackageDeleteObserver";

		static Delegate? cb_asBinder;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the asBinder callback delegate and caches it in cb_asBinder for every
		/// later request.
		/// </summary>
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null) {
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			}

			return cb_asBinder;
		}

		/// <summary>
		/// Borrowed peer handle (DoNotTransfer); the managed result returns to Java as a new local
		/// handle.
		/// </summary>
		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			global::Android.Content.PM.PackageDeleteObserverStub __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.PackageDeleteObserverStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1716:Identifiers should not match keywords", Justification = "Family name must match Java counterpart.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1720:Type name contains type name", Justification = "Identifier is defined in Java interface.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1707:Identifiers should not contain underscores", Justification = "Identifier is defined in Java interface.")]
		public static unsafe global::Android.Content.PM.IPackageDeleteObserver? DefaultImpl {
			// Each read of this property calls the Java static getter; nothing is cached on the
			// managed side, and the local reference that comes back is transferred to the returned
			// peer.
			[Register ("getDefaultImpl", "()Landroid/content/pm/IPackageDeleteObserver;", "")]
			get {
				const string __id = "getDefaultImpl.()Landroid/content/pm/IPackageDeleteObserver;";
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Android.Content.PM.IPackageDeleteObserver> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe global::Android.OS.IBinder? AsBinder ()
		{
			const string __id = "asBinder.()Landroid/os/IBinder;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// <para>Cast an <see cref="global::Android.OS.IBinder"/> object into an <see cref="global::Android.Content.PM.IPackageDeleteObserver"/> interface, generating a proxy if needed.</para>
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1720:Type name contains type name", Justification = "Identifier is defined in Java interface.")]
		[Register ("asInterface", "(Landroid/os/IBinder;)Landroid/content/pm/IPackageDeleteObserver;", "")]
		public static unsafe global::Android.Content.PM.IPackageDeleteObserver? AsInterface (global::Android.OS.IBinder? obj)
		{
			const string __id = "asInterface.(Landroid/os/IBinder;)Landroid/content/pm/IPackageDeleteObserver;";
			try {
				var __args = stackalloc JniArgumentValue[1];
				// A null binder is passed as a zero handle, so Java receives null; otherwise the
				// peer's raw Handle is passed.
				__args [0] = new JniArgumentValue (((global::Java.Lang.Object?) obj) == null ? IntPtr.Zero : ((global::Java.Lang.Object) obj).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Android.Content.PM.IPackageDeleteObserver> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps obj reachable until the Java call has returned, because only its raw
				// handle sits in the argument buffer and collecting obj early could release that
				// handle mid-call.
				global::System.GC.KeepAlive (obj);
			}
		}

		static Delegate? cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
#pragma warning disable 0169
		/// <summary>
		/// Caches the onTransact callback delegate on the first request and reuses it after that.
		/// </summary>
		static Delegate GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler ()
		{
			if (cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I == null) {
				cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLI_Z) n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I);
			}

			return cb_onTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I;
		}

		/// <summary>
		/// The data and reply parcels are wrapped from borrowed handles, and the null-forgiving
		/// operator asserts them non-null without checking. The Boolean returned by the virtual
		/// OnTransact goes back to Java unchanged.
		/// </summary>
		static bool n_OnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_I (IntPtr jnienv, IntPtr native__this, int code, IntPtr native_data, IntPtr native_reply, int flags)
		{
			global::Android.Content.PM.PackageDeleteObserverStub __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.PackageDeleteObserverStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? data = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_data, JniHandleOwnership.DoNotTransfer)!;
			global::Android.OS.Parcel? reply = global::Java.Lang.Object.GetObject<global::Android.OS.Parcel> (native_reply, JniHandleOwnership.DoNotTransfer)!;
			bool __ret = __this.OnTransact (code, data, reply, flags);
			return __ret;
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1716:Identifiers should not match keywords", Justification = "Family name must match Java counterpart.")]
		[Register ("onTransact", "(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z", "GetOnTransact_ILandroid_os_Parcel_Landroid_os_Parcel_IHandler")]
		public virtual unsafe bool OnTransact (int code, global::Android.OS.Parcel? data, global::Android.OS.Parcel? reply, int flags)
		{
			// Arguments follow the (ILandroid/os/Parcel;Landroid/os/Parcel;I)Z order of code,
			// data, reply and flags; a null parcel is sent as a zero handle.
			const string __id = "onTransact.(ILandroid/os/Parcel;Landroid/os/Parcel;I)Z";
			try {
				var __args = stackalloc JniArgumentValue[4];
				__args [0] = new JniArgumentValue (code);
				__args [1] = new JniArgumentValue (((global::Java.Lang.Object?) data) == null ? IntPtr.Zero : ((global::Java.Lang.Object) data).Handle);
				__args [2] = new JniArgumentValue (((global::Java.Lang.Object?) reply) == null ? IntPtr.Zero : ((global::Java.Lang.Object) reply).Handle);
				__args [3] = new JniArgumentValue (flags);
				var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Both parcels stay reachable until the Java call has finished, for the same
				// reason as in AsInterface.
				global::System.GC.KeepAlive (data);
				global::System.GC.KeepAlive (reply);
			}
		}

		/// <summary>
		/// <para>Sets the default implementation of an <see cref="global::Android.Content.PM.IPackageDeleteObserver"/> to be returned by <see cref="M:Android.Content.PM.PackageDeleteObserverStub.AsInterface(Android.OS.IBinder)" />
		/// when no implementation is provided by the caller.</para>
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1716:Identifiers should not match keywords", Justification = "Family name must match Java counterpart.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1720:Type name contains type name", Justification = "Identifier is defined in Java interface.")]
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Naming", "CA1707:Identifiers should not contain underscores", Justification = "Identifier is defined in Java interface.")]
		[Register ("setDefaultImpl", "(Landroid/content/pm/IPackageDeleteObserver;)Z", "")]
		public static unsafe bool SetDefaultImpl (global::Android.Content.PM.IPackageDeleteObserver? impl)
		{
			// Passes impl's handle, or zero for null so that Java receives null, and returns the
			// Java Boolean result unchanged.
			const string __id = "setDefaultImpl.(Landroid/content/pm/IPackageDeleteObserver;)Z";
			try {
				var __args = stackalloc JniArgumentValue[1];
				__args [0] = new JniArgumentValue (impl == null ? IntPtr.Zero : ((global::Java.Lang.Object) impl).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Keeps impl alive while its raw handle is in use by the static call.
				global::System.GC.KeepAlive (impl);
			}
		}

		/// <summary>
		/// <para>Called when the deletion of a package has completed.</para>
		/// </summary>
		/// <java-name>
		/// packageDeleted
		/// </java-name>
		[Register ("packageDeleted", "(Ljava/lang/String;I)V", "GetPackageDeleted_Ljava_lang_String_IHandler")]
		public abstract void PackageDeleted (string? p0, int p1);

		static Delegate? cb_packageDeleted_Ljava_lang_String_I;
#pragma warning disable 0169
		/// <summary>
		/// Creates and caches the packageDeleted callback delegate on the first request.
		/// </summary>
		static Delegate GetPackageDeleted_Ljava_lang_String_IHandler ()
		{
			if (cb_packageDeleted_Ljava_lang_String_I == null) {
				cb_packageDeleted_Ljava_lang_String_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLI_V) n_PackageDeleted_Ljava_lang_String_I);
			}

			return cb_packageDeleted_Ljava_lang_String_I;
		}

		/// <summary>
		/// Converts the borrowed Java string to managed form and forwards it to the abstract
		/// PackageDeleted, so the concrete subclass handles every Java-side call.
		/// </summary>
		static void n_PackageDeleted_Ljava_lang_String_I (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1)
		{
			global::Android.Content.PM.PackageDeleteObserverStub __this = global::Java.Lang.Object.GetObject<global::Android.Content.PM.PackageDeleteObserverStub> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.PackageDeleted (p0, p1);
		}
#pragma warning restore 0169

		/// <summary>
		/// Member table keyed by the $Stub Java class name; the instance and static invocations,
		/// class_ref and ThresholdClass all resolve through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("android/content/pm/IPackageDeleteObserver$Stub", typeof (PackageDeleteObserverStub));

		[Register (".ctor", "()V", "")]
		public unsafe PackageDeleteObserverStub () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle was already set, the Java object exists, so creation is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// StartCreateInstance builds the Java object for the runtime type, SetHandle takes
			// ownership of the local reference, and FinishCreateInstance must come last because it
			// receives this with its handle set.
			var o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);

		}
		/// <summary>
		/// Adopts an existing Java reference under the given ownership transfer without creating a
		/// new Java object.
		/// </summary>
		protected PackageDeleteObserverStub (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Hides the inherited class_ref and returns the $Stub class handle, the same one that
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
