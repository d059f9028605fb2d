/*
 * Wraps a Java message class for .NET, giving managed code a no-argument constructor that creates
 * the Java object and a protected constructor that wraps an existing reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='Message']"
	[global::Android.Runtime.Register ("com/honeywell/rfidservice/Message", DoNotGenerateAcw=true)]
	public class Message : global::Java.Lang.Object {

		protected Message(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		/// <summary>
		/// Static Java class handle resolved through _members, which is also what ThresholdClass
		/// returns.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/honeywell/rfidservice/Message", typeof (Message));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice']/class[@name='Message']/constructor[@name='Message' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe Message () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Returns early when a Java object is already attached, so a second one is not
			// created.
			if (Handle != IntPtr.Zero)
				return;

			// The runtime type is passed so that creation can account for a managed subclass, and
			// TransferLocalRef gives the new local reference to this wrapper.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
	}
}
