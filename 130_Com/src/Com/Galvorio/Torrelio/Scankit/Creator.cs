/*
 * Binds the Java class Creator, a RemoteCreatorStub subclass whose three methods each return a new
 * delegate object: a decoder delegate, a Torrelio decoder delegate, and a view delegate built from
 * two IObjectWrapper arguments. Each method has two paths. Managed callers go through _members,
 * which invokes the Java method by name and signature. Java callers reach the managed override
 * through a static n_ callback, whose delegate is built once by the handler getter named in the
 * Register attribute. The public constructor creates the Java object unless a handle is already
 * attached.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Scankit {
	// The name 'Creator' is bound in Java because it contains a constructor (a method named '<init>' without a 'return' type).
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='Creator']"
	[global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/Creator", DoNotGenerateAcw=true)]
	public class Creator : global::Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteCreatorStub {
		/// <summary>
		/// Holds the class and method IDs for Creator; class_ref, the threshold properties and
		/// every invocation read from it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/Creator", typeof (Creator));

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

		/// <summary>
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// given reference.
		/// </summary>
		protected Creator (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='Creator']/constructor"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Creator () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already attached, the Java peer exists and must not be created a
			// second time.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// The runtime type is passed so that a managed subclass gets a matching Java object.
			// SetHandle then takes over the local reference before FinishCreateInstance completes
			// construction with the ()V constructor.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		static Delegate cb_newRemoteDecoderDelegate;
		/// <summary>
		/// Builds the marshalling delegate for n_NewRemoteDecoderDelegate on the first request and
		/// returns the cached one afterwards; the Register attribute names this getter.
		/// </summary>
		static Delegate GetNewRemoteDecoderDelegateHandler ()
		{
			if (cb_newRemoteDecoderDelegate == null)
				cb_newRemoteDecoderDelegate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_NewRemoteDecoderDelegate);
			return cb_newRemoteDecoderDelegate;
		}

		/// <summary>
		/// Called from Java. The receiver reference stays owned by the caller (DoNotTransfer), and
		/// the managed result goes back as a new local JNI reference for Java to use.
		/// </summary>
		static IntPtr n_NewRemoteDecoderDelegate (IntPtr jnienv, IntPtr native__this)
		{
			Creator __this = global::Java.Lang.Object.GetObject<Creator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.NewRemoteDecoderDelegate ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='Creator']/method[@name='newRemoteDecoderDelegate' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newRemoteDecoderDelegate", "()Lcom/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate;", "GetNewRemoteDecoderDelegateHandler")]
		public override unsafe global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteDecoderDelegate NewRemoteDecoderDelegate ()
		{
			// The method name and JNI signature must match the Java declaration exactly, or the
			// method lookup fails.
			const string __id = "newRemoteDecoderDelegate.()Lcom/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// TransferLocalRef hands the returned local reference to the wrapper, so no separate
			// delete is needed here.
			return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteDecoderDelegate> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		static Delegate cb_newRemoteTorrelioDecoderDelegate;
		static Delegate GetNewRemoteTorrelioDecoderDelegateHandler ()
		{
			if (cb_newRemoteTorrelioDecoderDelegate == null)
				cb_newRemoteTorrelioDecoderDelegate = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_NewRemoteTorrelioDecoderDelegate);
			return cb_newRemoteTorrelioDecoderDelegate;
		}

		/// <summary>
		/// Follows the same path as n_NewRemoteDecoderDelegate, but for the Torrelio decoder
		/// delegate.
		/// </summary>
		static IntPtr n_NewRemoteTorrelioDecoderDelegate (IntPtr jnienv, IntPtr native__this)
		{
			Creator __this = global::Java.Lang.Object.GetObject<Creator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.NewRemoteTorrelioDecoderDelegate ());
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='Creator']/method[@name='newRemoteTorrelioDecoderDelegate' and count(parameter)=0]"
		[global::Android.Runtime.Register ("newRemoteTorrelioDecoderDelegate", "()Lcom/galvorio/torrelio/hmsscankit/api/IRemoteTorrelioDecoderDelegate;", "GetNewRemoteTorrelioDecoderDelegateHandler")]
		public override unsafe global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteTorrelioDecoderDelegate NewRemoteTorrelioDecoderDelegate ()
		{
			// This signature differs from newRemoteDecoderDelegate only in the returned interface
			// type.
			const string __id = "newRemoteTorrelioDecoderDelegate.()Lcom/galvorio/torrelio/hmsscankit/api/IRemoteTorrelioDecoderDelegate;";
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteTorrelioDecoderDelegate> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		/// <summary>
		/// Caches the delegate for the two-argument view callback; the name's suffix spells out
		/// both IObjectWrapper parameter types from the JNI signature.
		/// </summary>
		static Delegate cb_newRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		static Delegate GetNewRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler ()
		{
			if (cb_newRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ == null)
				cb_newRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_NewRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_);
			return cb_newRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		}

		static IntPtr n_NewRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			Creator __this = global::Java.Lang.Object.GetObject<Creator> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Incoming wrappers are looked up without taking ownership, because the references
			// belong to the Java caller.
			global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p1 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p1, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.NewRemoteViewDelegate (p0, p1));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit']/class[@name='Creator']/method[@name='newRemoteViewDelegate' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper']]"
		[global::Android.Runtime.Register ("newRemoteViewDelegate", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/hmsscankit/api/IRemoteViewDelegate;", "GetNewRemoteViewDelegate_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler")]
		public override unsafe global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteViewDelegate NewRemoteViewDelegate (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p0, global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper? p1)
		{
			// Both parameter types and the return type appear in this string; changing a parameter
			// type on the Java side means updating this string and the Register attribute
			// together.
			const string __id = "newRemoteViewDelegate.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/hmsscankit/api/IRemoteViewDelegate;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null wrapper is passed to Java as a null reference (IntPtr.Zero); otherwise
				// its existing handle is passed as is.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Hmsscankit.Api.IRemoteViewDelegate> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps both wrappers alive until the call returns, so their handles stay valid
				// during the call.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

	}
}
