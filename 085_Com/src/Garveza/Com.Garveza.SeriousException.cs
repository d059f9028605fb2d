/*
 * Wraps a Java exception class that extends the bound ReaderException, so managed code can create
 * it from an error value plus either an integer code or a message string. Each public constructor
 * fills a JNI argument buffer and asks the shared _members table to create the Java object for the
 * runtime type. It then stores the returned reference as this object's handle and completes
 * construction. The same table supplies the class handle and peer type that the properties above
 * report.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	[global::Android.Runtime.Register ("com/garveza/SeriousException", DoNotGenerateAcw=true)]
	public class SeriousException : global::Com.Garveza.ReaderException {
		/// <summary>
		/// Class handle held by the peer-member table. It hides the base class member of the same
		/// name, so each binding reports its own Java class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "Trimming does not have access to Android.Runtime.DynamicallyAccessedMemberTypes.PublicMethods")]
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
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Implementing Java.Interop.IJavaPeerable, which makes the JNI bindings work, also makes the trimmer aware we're implementing Type.GetType(string)!")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// The runtime uses this constructor to wrap a Java object that already exists; transfer
		/// decides whether this wrapper takes over the given reference.
		/// </summary>
		protected SeriousException (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;I)V", "")]
		public unsafe SeriousException (global::Com.Garveza.ReaderException.ERROR? error, int incode) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			// A nonzero handle here means the Java side has already created and bound this peer,
			// so creating a second Java object is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new JniArgumentValue (incode);
				// GetType() is passed so that a managed subclass gets an object of its own Java
				// type. The handle is set between the start and finish steps, so the peer is
				// registered before the Java constructor completes.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;I)V", this, __args);
			} finally {
				// Keeps the managed wrapper of error reachable until the JNI call has used its
				// handle. A null error is sent as a Java null.
				GC.KeepAlive (error);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", "")]
		public unsafe SeriousException (global::Com.Garveza.ReaderException.ERROR? error, string? descri) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) {
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_descri = global::Android.Runtime.JNIEnv.NewString (descri);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (error == null ? IntPtr.Zero : ((global::Java.Lang.Object) error).Handle);
				__args [1] = new JniArgumentValue (native_descri);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/ReaderException$ERROR;Ljava/lang/String;)V", this, __args);
			} finally {
				// The message is a local Java string made only for this call, so it is released
				// here even if construction throws.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_descri);
				GC.KeepAlive (error);
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/SeriousException", typeof (SeriousException));
	}
}
