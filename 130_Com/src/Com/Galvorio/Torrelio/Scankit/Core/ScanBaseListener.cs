/*
 * Exposes a Java class whose objects are built from a Bundle and a string and that accept string
 * notifications. Construction runs in three steps through _members: allocate the Java object,
 * attach its reference to this peer with SetHandle, then run the Java constructor. Notify passes
 * each message across as a temporary Java string. The class is sealed, so the wrapping constructor
 * and the public constructor are the only ways to get an instance.
 */
using Android.Runtime;
using Java.Interop;
using System;
using Android.OS;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    [global::Android.Runtime.RegisterAttribute("com/galvorio/torrelio/scankit/p/Kc", DoNotGenerateAcw = true)]
	public sealed class ScanBaseListener : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferenceCode",
			Justification = "The class is final and we know its JniPeerMembers field is itself compatible with trimming.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference without running any Java constructor. The transfer
		/// value decides who owns that reference.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "We don't preserve ctor on derived type but know the ctor is preserved in base type.")]
		internal ScanBaseListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static lookup table that ties this managed type to its Java class. The constructors,
		/// Notify and class_ref all resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/galvorio/torrelio/scankit/p/Kc", typeof (ScanBaseListener));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kc']/constructor[@name='Kc' and count(parameter)=2 and parameter[1][@type='android.os.Bundle'] and parameter[2][@type='java.lang.String']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2039:RequiresUnreferencedCode",
			Justification = "This constructor references its base type constructor which we can't guarantee is preserved.")]
		[global::Android.Runtime.Register (".ctor", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
		public unsafe ScanBaseListener (global::Android.OS.Bundle p0, string p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means this peer is already bound to a Java object, so creating a
			// second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// p1 becomes a Java string local reference, which the finally block releases whether
			// construction succeeds or throws.
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Bundle;Ljava/lang/String;)V", this.GetType (), __args);
				// The peer takes ownership of the new local reference before the Java constructor
				// runs, so the object is already attached to this managed instance while it is
				// being constructed.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Bundle;Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kc']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "")]
		public unsafe void Notify (string p0)
		{
			const string __id = "a.(Ljava/lang/String;)V";
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Abstract invocation dispatches through the Java object's own method lookup, so
				// the implementation of the runtime Java class is the one that runs. The temporary
				// string reference is deleted afterwards in every case.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

	}
}
