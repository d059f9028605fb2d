/*
 * Wraps a Java IPackageDeleteObserver$Stub handle in a managed peer so its abstract packageDeleted
 * can be called from C#, forwarding through JNI with one shared member table that also supplies
 * the peer's JNI metadata.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Android.Content.PM;

[global::Android.Runtime.Register("android/content/pm/IPackageDeleteObserver$Stub", DoNotGenerateAcw=true)]
internal class PackageDeleteObserverStubInvoker : global::Android.Content.PM.PackageDeleteObserverStub {
	public PackageDeleteObserverStubInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	
	static readonly JniPeerMembers _members = new XAPeerMembers ("android/content/pm/IPackageDeleteObserver$Stub", typeof (PackageDeleteObserverStubInvoker));
	
	[Register ("packageDeleted", "(Ljava/lang/String;I)V", "GetPackageDeleted_Ljava_lang_String_IHandler")]
	public override unsafe void PackageDeleted (string? p0, int p1)
	{
		// The string becomes a JNI local reference, which the finally block deletes even if the
		// Java call throws.
		IntPtr native_p0 = JNIEnv.NewString (p0);
		try {
			// Argument order must match the "(Ljava/lang/String;I)V" signature: the string first,
			// then the int.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (native_p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeAbstractVoidMethod ("packageDeleted.(Ljava/lang/String;I)V", this, __args);
		} finally {
			JNIEnv.DeleteLocalRef (native_p0);
		}
	}

	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	public override    Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[DebuggerBrowsable (DebuggerBrowsableState.Never)]
	[EditorBrowsable (EditorBrowsableState.Advanced)]
	protected override   global::System.Type ThresholdType {
		// Reports this invoker type, taken from the shared member table.
		get { return _members.ManagedPeerType; }
	}
}
