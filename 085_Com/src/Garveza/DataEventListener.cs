/*
 * Wraps the Java class com/garveza/DataEventListener, which implements java.util.EventListener and
 * has a no-argument constructor and a fireCusEvent method that takes a DataEvent. Managed calls to
 * FireCusEvent reach Java through _members. Java calls on a managed subclass come back through
 * n_FireCusEvent_Lcom_garveza_DataEvent_ to the virtual FireCusEvent, so an override receives
 * events raised on the Java side.
 */
using System;
using Android.Runtime;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Java.Interop;
using Java.IO;
using Android.Content;

namespace Com.Garveza
{
	/// <summary>
	/// <para> Tagging the event interface. </para>
	/// </summary>
	[global::Android.Runtime.Register("com/garveza/DataEventListener", DoNotGenerateAcw=true)]
	public class DataEventListener : global::Java.Lang.Object, global::Java.Util.IEventListener
	{
		/// <summary>
		/// Shared lookup table for this Java class; every member below resolves through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/DataEventListener", typeof (DataEventListener));

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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

		protected DataEventListener (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe DataEventListener () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// As in DataEvent, a nonzero handle means the Java peer already exists and no new one
			// is made.
			if (Handle != IntPtr.Zero)
				return;

			// The constructor takes no arguments, so null is passed as the argument array to both
			// creation steps.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_fireCusEvent_Lcom_garveza_DataEvent_;
#pragma warning disable 0169
		static Delegate GetFireCusEvent_Lcom_garveza_DataEvent_Handler ()
		{
			// Created only on first request and then cached; the runtime finds this getter by the
			// name in FireCusEvent's Register attribute.
			if (cb_fireCusEvent_Lcom_garveza_DataEvent_ == null)
				cb_fireCusEvent_Lcom_garveza_DataEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_FireCusEvent_Lcom_garveza_DataEvent_);
			return cb_fireCusEvent_Lcom_garveza_DataEvent_;
		}

		static void n_FireCusEvent_Lcom_garveza_DataEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_e)
		{
			// The handles belong to the calling JNI frame, hence DoNotTransfer; a zero event
			// handle becomes a null DataEvent and is passed on unchanged.
			DataEventListener __this = global::Java.Lang.Object.GetObject<DataEventListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Garveza.DataEvent e = global::Java.Lang.Object.GetObject<Com.Garveza.DataEvent> (native_e, JniHandleOwnership.DoNotTransfer);
			__this.FireCusEvent (e);
		}
#pragma warning restore 0169

		[Register ("fireCusEvent", "(Lcom/garveza/DataEvent;)V", "GetFireCusEvent_Lcom_garveza_DataEvent_Handler")] 
		public virtual unsafe void FireCusEvent (global::Com.Garveza.DataEvent e)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null event is sent to Java as a null reference; the KeepAlive below keeps the
				// event wrapper alive until the call returns.
				__args [0] = new JniArgumentValue (e == null ? IntPtr.Zero : ((global::Java.Lang.Object) e).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("fireCusEvent.(Lcom/garveza/DataEvent;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (e);
			}
		}
	}
}
