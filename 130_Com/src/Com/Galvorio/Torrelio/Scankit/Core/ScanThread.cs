/*
 * Wraps a Java thread class whose objects are built from an Android Context. The constructor
 * follows the allocate, attach and construct sequence through _members, and Run calls the Java
 * class's own run body. Run is sealed and registered without a handler, so there is no managed
 * override for Java to reach.
 */
using Android.Runtime;
using Java.Interop;
using System;
using Android.Content;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    [global::Android.Runtime.RegisterAttribute("com/galvorio/torrelio/scankit/p/Ka", DoNotGenerateAcw = true)]
	public sealed class ScanThread : global::Java.Lang.Thread {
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
		/// Wraps an existing Java reference. The transfer value decides who owns it.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2067:UnrecognizedReflectionPattern",
			Justification = "We don't preserve ctor on derived type but know the ctor is preserved in base type.")]
		internal ScanThread (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Binds this managed type to its Java class. The constructor and Run resolve through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/galvorio/torrelio/scankit/p/Ka", typeof (ScanThread));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Ka']/constructor[@name='Ka' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2039:RequiresUnreferencedCode",
			Justification = "This constructor references its base type constructor which we can't guarantee is preserved.")]
		[global::Android.Runtime.Register (".ctor", "(Landroid/content/Context;)V", "")]
		public unsafe ScanThread (global::Android.Content.Context p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the peer wraps a Java object, so no new thread
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as a null reference. Whether that is accepted is up to
				// the Java constructor.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/content/Context;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps the Context wrapper alive until the Java constructor has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Ka']/method[@name='run' and count(parameter)=0]"
        [global::Android.Runtime.Register("run", "()V", "")]
        public override unsafe void Run()
        {
            // Calling Run executes the Java run body on the calling thread. Only Start, inherited
            // from Java.Lang.Thread, begins a separate thread.
            const string __id = "run.()V";

            try
            {
                // Nonvirtual call with no arguments, so the Java class's own run implementation is
                // used directly.
                _members.InstanceMethods.InvokeNonvirtualVoidMethod(__id, this, null);
            }
            finally
            {
            }
        }
    }
}
