/*
 * Wraps the Java class com/garveza/EventSourceObject, whose methods add data and status listeners
 * and run two notify methods that take a DataEvent. Managed calls to AddDataEventListener,
 * AddStatusEventListener, Notifies and Notifies_status each go to the Java method with the
 * matching signature through _members. Each method also has a static n_ callback and a cached
 * delegate, so Java calls reach a managed override. The StatusEvent event builds .NET handlers on
 * top of this: one shared implementor is registered as a Java status listener and holds the
 * attached handlers in its Handler delegate.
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
	/// <para> A base implementation of a source for CusEvents. This class provides the means to add and remove EventListeners(multicast), and perform the notifying of Events. </para>
	/// </summary>
	[global::Android.Runtime.Register("com/garveza/EventSourceObject", DoNotGenerateAcw=true)]
	public class EventSourceObject : global::Java.Lang.Object
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/EventSourceObject", typeof (EventSourceObject));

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

		/// <summary>
		/// Used by the runtime to wrap an existing Java object under the given ownership.
		/// </summary>
		protected EventSourceObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe EventSourceObject () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java peer was already created through activation, so
			// construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		static Delegate cb_addDataEventListener_Lcom_garveza_DataEventListener_;
#pragma warning disable 0169
		static Delegate GetAddDataEventListener_Lcom_garveza_DataEventListener_Handler ()
		{
			if (cb_addDataEventListener_Lcom_garveza_DataEventListener_ == null)
				cb_addDataEventListener_Lcom_garveza_DataEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddDataEventListener_Lcom_garveza_DataEventListener_);
			return cb_addDataEventListener_Lcom_garveza_DataEventListener_;
		}

		static void n_AddDataEventListener_Lcom_garveza_DataEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cel)
		{
			EventSourceObject __this = global::Java.Lang.Object.GetObject<EventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Garveza.DataEventListener cel = global::Java.Lang.Object.GetObject<Com.Garveza.DataEventListener> (native_cel, JniHandleOwnership.DoNotTransfer);
			// The wrapped listener goes to the virtual method, so a managed override sees
			// listeners that Java code adds.
			__this.AddDataEventListener (cel);
		}
#pragma warning restore 0169

		[Register ("addDataEventListener", "(Lcom/garveza/DataEventListener;)V", "GetAddDataEventListener_Lcom_garveza_DataEventListener_Handler")]
		public virtual unsafe void AddDataEventListener (global::Com.Garveza.DataEventListener cel)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null listener is sent to Java as a null reference; handling that case is left
				// to the Java method.
				__args [0] = new JniArgumentValue (cel == null ? IntPtr.Zero : ((global::Java.Lang.Object) cel).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addDataEventListener.(Lcom/garveza/DataEventListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (cel);
			}
		}

		static Delegate cb_addStatusEventListener_Lcom_garveza_StatusEventListener_;
#pragma warning disable 0169
		static Delegate GetAddStatusEventListener_Lcom_garveza_StatusEventListener_Handler ()
		{
			if (cb_addStatusEventListener_Lcom_garveza_StatusEventListener_ == null)
				cb_addStatusEventListener_Lcom_garveza_StatusEventListener_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_AddStatusEventListener_Lcom_garveza_StatusEventListener_);
			return cb_addStatusEventListener_Lcom_garveza_StatusEventListener_;
		}

		static void n_AddStatusEventListener_Lcom_garveza_StatusEventListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_cel)
		{
			EventSourceObject __this = global::Java.Lang.Object.GetObject<EventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The listener is wrapped through the IStatusEventListener interface, so any Java
			// object that implements the Java interface can be handed on.
			Com.Garveza.IStatusEventListener cel = global::Java.Lang.Object.GetObject<Com.Garveza.IStatusEventListener> (native_cel, JniHandleOwnership.DoNotTransfer);
			__this.AddStatusEventListener (cel);
		}
#pragma warning restore 0169

		[Register ("addStatusEventListener", "(Lcom/garveza/StatusEventListener;)V", "GetAddStatusEventListener_Lcom_garveza_StatusEventListener_Handler")]
		public virtual unsafe void AddStatusEventListener (global::Com.Garveza.IStatusEventListener cel)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// The cast requires cel to derive from Java.Lang.Object; an IStatusEventListener
				// implemented by any other managed class throws InvalidCastException here, before
				// Java is called.
				__args [0] = new JniArgumentValue (cel == null ? IntPtr.Zero : ((global::Java.Lang.Object) cel).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("addStatusEventListener.(Lcom/garveza/StatusEventListener;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (cel);
			}
		}

		static Delegate cb_notifies_Lcom_garveza_DataEvent_;
#pragma warning disable 0169
		static Delegate GetNotifies_Lcom_garveza_DataEvent_Handler ()
		{
			if (cb_notifies_Lcom_garveza_DataEvent_ == null)
				cb_notifies_Lcom_garveza_DataEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Notifies_Lcom_garveza_DataEvent_);
			return cb_notifies_Lcom_garveza_DataEvent_;
		}

		static void n_Notifies_Lcom_garveza_DataEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tes)
		{
			EventSourceObject __this = global::Java.Lang.Object.GetObject<EventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Garveza.DataEvent tes = global::Java.Lang.Object.GetObject<Com.Garveza.DataEvent> (native_tes, JniHandleOwnership.DoNotTransfer);
			__this.Notifies (tes);
		}
#pragma warning restore 0169

		[Register ("notifies", "(Lcom/garveza/DataEvent;)V", "GetNotifies_Lcom_garveza_DataEvent_Handler")]
		public virtual unsafe void Notifies (global::Com.Garveza.DataEvent tes)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (tes == null ? IntPtr.Zero : ((global::Java.Lang.Object) tes).Handle);
				// Notifies and Notifies_status take the same DataEvent type, but the method id
				// string sends each to its own Java method, "notifies" or "notifies_status".
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifies.(Lcom/garveza/DataEvent;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (tes);
			}
		}

		static Delegate cb_notifies_status_Lcom_garveza_DataEvent_;
#pragma warning disable 0169
		static Delegate GetNotifies_status_Lcom_garveza_DataEvent_Handler ()
		{
			if (cb_notifies_status_Lcom_garveza_DataEvent_ == null)
				cb_notifies_status_Lcom_garveza_DataEvent_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_Notifies_status_Lcom_garveza_DataEvent_);
			return cb_notifies_status_Lcom_garveza_DataEvent_;
		}

		static void n_Notifies_status_Lcom_garveza_DataEvent_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tes)
		{
			EventSourceObject __this = global::Java.Lang.Object.GetObject<EventSourceObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Com.Garveza.DataEvent tes = global::Java.Lang.Object.GetObject<Com.Garveza.DataEvent> (native_tes, JniHandleOwnership.DoNotTransfer);
			__this.Notifies_status (tes);
		}
#pragma warning restore 0169

		[Register ("notifies_status", "(Lcom/garveza/DataEvent;)V", "GetNotifies_status_Lcom_garveza_DataEvent_Handler")]
		public virtual unsafe void Notifies_status (global::Com.Garveza.DataEvent tes)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (tes == null ? IntPtr.Zero : ((global::Java.Lang.Object) tes).Handle);
				// The event wrapper is kept alive by the finally block until Java returns, in the
				// same way as in Notifies.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("notifies_status.(Lcom/garveza/DataEvent;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (tes);
			}
		}

		/// <summary>
		/// Weak reference to the single implementor shared by all StatusEvent handlers; if it is
		/// missing or collected, the next add creates a new one.
		/// </summary>
		WeakReference weak_implementor_AddStatusEventListener;

		public event global::System.EventHandler<StatusEventEventArgs> StatusEvent {
			add {
				// EventHelper reuses the live implementor from the weak reference; if there is
				// none, it creates one through __CreateIStatusEventListenerImplementor and
				// registers it once through AddStatusEventListener. Either way, it then appends
				// the handler to the implementor's Handler, so three subscriptions lead to one
				// Java registration.
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Garveza.IStatusEventListener, IStatusEventListenerImplementor> (
					ref weak_implementor_AddStatusEventListener,
					__CreateIStatusEventListenerImplementor,
					AddStatusEventListener,
					__h => __h.Handler += value);
			}
			remove {
				// The handler is removed from the implementor's delegate; when __IsEmpty reports
				// no handlers left, the unregister callback runs and throws NotSupportedException,
				// so removing the last handler raises that exception and no Java removal call is
				// made.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Garveza.IStatusEventListener, IStatusEventListenerImplementor> (
					ref weak_implementor_AddStatusEventListener,
					global::Com.Garveza.IStatusEventListenerImplementor.__IsEmpty,
					__v => { throw new global::System.NotSupportedException ("Cannot unregister from Com.Garveza.IStatusEventListener.AddStatusEventListener"); },
					__h => __h.Handler -= value);
			}
		}

		IStatusEventListenerImplementor __CreateIStatusEventListenerImplementor ()
		{
			// The new implementor is given this source object.
			return new IStatusEventListenerImplementor (this);
		}
	}
}
