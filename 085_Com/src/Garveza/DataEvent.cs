/*
 * Wraps the Java class com/garveza/DataEvent, a java.util.EventObject subclass, so managed code
 * can read and write its baseTime_de instance field and its DE_CONNECTED and DE_DISCONNECTED
 * static string fields, build it around a source object and call setSource. Every field access and
 * call goes through the static _members table, which finds Java members by name plus JNI type
 * signature. When Java calls setSource on a managed subclass, the call enters through
 * n_SetSource_Ljava_lang_Object_, which wraps the raw handles and calls the virtual SetSource so
 * an override runs.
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
	/// <para> Object encapsulating data processing events. </para>
	/// </summary>
	[global::Android.Runtime.Register("com/garveza/DataEvent", DoNotGenerateAcw=true)]
	public class DataEvent : global::Java.Util.EventObject
	{
		[Register ("baseTime_de")]
		public long BaseTimeDe {
			get {
				// The ".J" suffix is the JNI signature of a Java long, so the lookup fails if the
				// Java field's type no longer matches.
				const string __id = "baseTime_de.J";

				return _members.InstanceFields.GetInt64Value (__id, this);
			}
			set {
				const string __id = "baseTime_de.J";
				_members.InstanceFields.SetValue (__id, this, value);
			}
		}

		[Register ("DE_CONNECTED")]
		public static string DeConnected {
			get {
				const string __id = "DE_CONNECTED.Ljava/lang/String;";
				// GetObjectValue returns a local JNI reference; TransferLocalRef lets GetString
				// free it after copying the text, so repeated reads do not fill the local
				// reference table.
				var __v = _members.StaticFields.GetObjectValue (__id);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "DE_CONNECTED.Ljava/lang/String;";
				// NewString creates a local reference that this code owns; the finally block
				// deletes it even when SetValue throws, and after a successful store the static
				// field holds the string itself.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[Register ("DE_DISCONNECTED")]
		public static string DeDisconnected {
			get {
				const string __id = "DE_DISCONNECTED.Ljava/lang/String;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "DE_DISCONNECTED.Ljava/lang/String;";
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					_members.StaticFields.SetValue (__id, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Raw handle of the Java class that _members resolved from "com/garveza/DataEvent".
		/// </summary>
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
		/// Used by the runtime to wrap a Java object that already exists; the ownership value says
		/// whether this wrapper takes over the given reference.
		/// </summary>
		protected DataEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='DataEvent']/constructor[@name='DataEvent' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register (".ctor", "(Ljava/lang/Object;)V", "")]
		public unsafe DataEvent (global::Java.Lang.Object source) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the Java peer already exists, because Java constructed a
			// managed subclass and this constructor runs on that instance, so no second Java
			// object is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				// GetType() instead of typeof(DataEvent) lets a subclass create its own Java
				// class; allocation, SetHandle and then FinishCreateInstance, which runs the Java
				// constructor with the same arguments, must happen in this order.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Object;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Object;)V", this, __args);
			} finally {
				// Keeps the source wrapper reachable until the Java call has returned, so its
				// handle cannot be released mid-call.
				global::System.GC.KeepAlive (source);
			}
		}

		static Delegate cb_setSource_Ljava_lang_Object_;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate on first request and then reuses it; the runtime finds this getter
		/// by the name in SetSource's Register attribute.
		/// </summary>
		static Delegate GetSetSource_Ljava_lang_Object_Handler ()
		{
			if (cb_setSource_Ljava_lang_Object_ == null)
				cb_setSource_Ljava_lang_Object_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSource_Ljava_lang_Object_);
			return cb_setSource_Ljava_lang_Object_;
		}

		static void n_SetSource_Ljava_lang_Object_ (IntPtr jnienv, IntPtr native__this, IntPtr native_source)
		{
			// Both handles belong to the calling JNI frame, hence DoNotTransfer.
			DataEvent __this = global::Java.Lang.Object.GetObject<DataEvent> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Object source = global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (native_source, JniHandleOwnership.DoNotTransfer);
			__this.SetSource (source);
		}
#pragma warning restore 0169

		[Register ("setSource", "(Ljava/lang/Object;)V", "GetSetSource_Ljava_lang_Object_Handler")]
		public virtual unsafe void SetSource (global::Java.Lang.Object source)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (source == null ? IntPtr.Zero : ((global::Java.Lang.Object) source).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setSource.(Ljava/lang/Object;)V", this, __args);
			} finally {
				global::System.GC.KeepAlive (source);
			}
		}

		/// <summary>
		/// Created once per type; all members above look up fields and methods through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/DataEvent", typeof (DataEvent));
	}
}
