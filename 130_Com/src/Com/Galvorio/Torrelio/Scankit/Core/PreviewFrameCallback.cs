/*
 * Wraps a Java object that implements Camera.IPreviewCallback so managed code can hand it preview
 * frames. OnPreviewFrame turns the byte buffer and the camera into JNI arguments and runs the Java
 * onPreviewFrame body on the wrapped instance. The static _members table ties the managed type to
 * its Java class and serves the method lookup and the class handle. The only constructor wraps an
 * existing handle, so instances come only from Java references that already exist.
 */
using Android.Hardware;
using Android.Runtime;
using Java.Interop;
using System;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    [global::Android.Runtime.RegisterAttribute("com/galvorio/torrelio/scankit/p/La", DoNotGenerateAcw = true)]
	public sealed class PreviewFrameCallback : global::Java.Lang.Object, global::Android.Hardware.Camera.IPreviewCallback {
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
		/// Wraps an existing Java reference. The transfer value decides whether this peer takes
		/// over that reference or leaves it with the caller.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "We don't preserve ctor on derived type but know the ctor is preserved in base type.")]
		internal PreviewFrameCallback (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/galvorio/torrelio/scankit/p/La", typeof (PreviewFrameCallback));
		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='La']/method[@name='onPreviewFrame' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='android.hardware.Camera']]"
		[global::Android.Runtime.Register ("onPreviewFrame", "([BLandroid/hardware/Camera;)V", "")]
		public unsafe void OnPreviewFrame (byte[] p0, global::Android.Hardware.Camera p1)
		{
			const string __id = "onPreviewFrame.([BLandroid/hardware/Camera;)V";
			// The managed frame buffer is copied into a new Java byte array local reference, and
			// the Java method works on that array.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				// A nonvirtual call runs the Java class's own onPreviewFrame body directly. The
				// class is sealed, so there is no managed override to reach.
				_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					// Copies the Java array back into p0, so any change the Java method made to
					// the frame bytes shows up in the caller's buffer. It then frees the local
					// reference. Both steps are skipped for a null buffer.
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				// Keeps both managed arguments reachable until the JNI call has returned, so their
				// handles stay valid during the call.
				global::System.GC.KeepAlive (p0);
				global::System.GC.KeepAlive (p1);
			}
		}

	}
}
