/*
 * Wraps the Java class com/galvorio/torrelio/scankit/C so managed code can call its method a with
 * a byte array, and so that Java calls to a on a managed subclass reach the managed override. In
 * both directions the array is copied across the boundary and copied back afterwards, so edits
 * made on either side reach the caller's array.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Scankit {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='C']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/C", DoNotGenerateAcw=true)]
	public class CObject : global::Java.Lang.Object {
		/// <summary>
		/// Caches the Java class and method IDs for C; every property and call below goes through
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/C", typeof (CObject));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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

		protected CObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		static Delegate cb_a_arrayB;
		static Delegate GetA_arrayBHandler ()
		{
			if (cb_a_arrayB == null)
				cb_a_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_arrayB);
			return cb_a_arrayB;
		}

		/// <summary>
		/// Java reaches A through this callback: it wraps the receiver, copies the Java array into
		/// a new byte[], runs the virtual A, then writes the managed array back so changes made by
		/// an override reach the Java array.
		/// </summary>
		static void n_A_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			CObject __this = global::Java.Lang.Object.GetObject<CObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.A (p0);
			if (p0 != null)
				JNIEnv.CopyArray (p0, native_p0);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='C']/method[@name='a' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("a", "([B)V", "GetA_arrayBHandler")]
		public virtual unsafe void A (byte[]? p0)
		{
			IntPtr native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The call dispatches virtually on the Java side, so a Java override of a runs.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.([B)V", this, __args);
			} finally {
				// Only a non-null p0 has a Java copy to read back and a local reference to free.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps p0 reachable until the Java call and the copy-back have finished.
				GC.KeepAlive (p0);
			}
		}

	}
}
