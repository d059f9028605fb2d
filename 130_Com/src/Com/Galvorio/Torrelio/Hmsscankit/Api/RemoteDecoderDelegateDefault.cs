/*
 * Lets managed code both call and override the Java class IRemoteDecoderDelegate$Default through
 * JNI. Each Java method has a public virtual wrapper that packs its arguments into JNI values and
 * calls the Java method by its "name.signature" key through the shared _members table. Each method
 * also has a static n_ callback and a cached delegate getter named in its Register attribute, so
 * that Java calls on a managed subclass reach the C# override. Every object-typed argument and
 * result crosses as an IObjectWrapper handle, except the TorrelioScan array that decodeWithBitmap
 * returns.
 */
using System;
using Android.Runtime;
using Com.Galvorio.Torrelio.Feature.Dynamic;
using Com.Galvorio.Torrelio.ML.Scan;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Hmsscankit.Api
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']"
	[Register ("com/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate$Default", DoNotGenerateAcw=true)]
	public class RemoteDecoderDelegateDefault : Java.Lang.Object, IRemoteDecoderDelegate {
		/// <summary>
		/// Binds this class to its Java class name; every constructor call, method call and handler
		/// below resolves JNI class and method IDs through this single instance.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/hmsscankit/api/IRemoteDecoderDelegate$Default", typeof (RemoteDecoderDelegateDefault));

		/// <summary>
		/// Gives other binding code in the assembly the raw JNI class handle; 'new' hides the
		/// inherited member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning _members here makes the base Java.Lang.Object plumbing look up members on
			// this class instead of on java.lang.Object.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// The runtime compares an instance against this class and ThresholdType to choose
			// between a virtual JNI call and a non-virtual one.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer states whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected RemoteDecoderDelegateDefault (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/constructor[@name='IRemoteDecoderDelegate.Default' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe RemoteDecoderDelegateDefault () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means the peer was already bound, for example when the Java side
			// built the object first, so creating a second Java instance is skipped.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Passing GetType() rather than this class lets a managed subclass have an
				// instance of its own Java counterpart created.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// The new local reference becomes this wrapper's handle and the local one is
				// released, so nothing else may delete it.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor only after the handle is set, so callbacks
				// from that constructor can find this object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
		/// <summary>
		/// Cached delegate for asBinder; it is built on first request and then reused for the life
		/// of the process.
		/// </summary>
		static Delegate cb_asBinder;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third Register argument below; it is looked up when native methods are
		/// registered for a Java subclass, so calls from Java reach n_AsBinder.
		/// </summary>
		static Delegate GetAsBinderHandler ()
		{
			if (cb_asBinder == null)
				cb_asBinder = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsBinder);
			return cb_asBinder;
		}

		static IntPtr n_AsBinder (IntPtr jnienv, IntPtr native__this)
		{
			// The JNI references belong to the Java caller's frame, so they are wrapped without
			// taking ownership.
			var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed result goes back as a new local reference, and a null result becomes a
			// Java null.
			return JNIEnv.ToLocalJniHandle (__this.AsBinder ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/method[@name='asBinder' and count(parameter)=0]"
		[Register ("asBinder", "()Landroid/os/IBinder;", "GetAsBinderHandler")]
		public virtual unsafe global::Android.OS.IBinder AsBinder ()
		{
			try {
				// For an instance of exactly this class the call dispatches virtually; for a
				// subclass it calls this Java implementation directly, so a C# override that calls
				// base does not loop back through n_AsBinder.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("asBinder.()Landroid/os/IBinder;", this, null);
				// The wrapper takes over the returned local reference, and a null Java result
				// gives null.
				return global::Java.Lang.Object.GetObject<global::Android.OS.IBinder> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Cached delegate for buildBitmap, created on first request by the getter below.
		/// </summary>
		static Delegate cb_buildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
#pragma warning disable 0169
		static Delegate GetBuildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler ()
		{
			if (cb_buildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ == null)
				cb_buildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_BuildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_);
			return cb_buildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		}

		static IntPtr n_BuildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// Both references come from Java and stay owned by it, so neither wrapper deletes
			// them.
			var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
			IObjectWrapper __ret = __this.BuildBitmap (p0);
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/method[@name='buildBitmap' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper']]"
		[Register ("buildBitmap", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;", "GetBuildBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper BuildBitmap (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is sent as a zero handle, which Java reads as null; a non-null p0 must
				// be a Java.Lang.Object, or the cast throws InvalidCastException before any JNI
				// call.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("buildBitmap.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;", this, __args);
				// The result object is wrapped from the returned local reference, which the
				// wrapper then owns.
				return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until the Java call returns, so its handle cannot be
				// collected while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for buildBitmapLog; since the Java method returns void, its marshal
		/// delegate type is the _V form.
		/// </summary>
		static Delegate cb_buildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
#pragma warning disable 0169
		static Delegate GetBuildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler ()
		{
			if (cb_buildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ == null)
				cb_buildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_BuildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_);
			return cb_buildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		}

		static void n_BuildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Nothing is returned to Java, so the override's effects are its only output.
			__this.BuildBitmapLog (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/method[@name='buildBitmapLog' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper']]"
		[Register ("buildBitmapLog", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)V", "GetBuildBitmapLog_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler")]
		public virtual unsafe void BuildBitmapLog (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// The void variant of the virtual invoke; no result handle has to be released.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("buildBitmapLog.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)V", this, __args);
			} finally {
				// Same lifetime rule as in BuildBitmap: p0 stays alive until the JNI call has
				// finished.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Cached delegate for decodeWithBitmap, whose marshal type takes two object arguments and
		/// returns one object.
		/// </summary>
		static Delegate cb_decodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
#pragma warning disable 0169
		static Delegate GetDecodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler ()
		{
			if (cb_decodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ == null)
				cb_decodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_DecodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_);
			return cb_decodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		}

		static IntPtr n_DecodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The second wrapper argument is resolved the same way as the first, again without
			// taking ownership.
			var p1 = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p1, JniHandleOwnership.DoNotTransfer);
			TorrelioScan[] __ret = __this.DecodeWithBitmap (p0, p1);
			// The managed array is copied into a new Java array of TorrelioScan; a null result from the
			// override is handed to JNIEnv.NewArray as is.
			return JNIEnv.NewArray (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/method[@name='decodeWithBitmap' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper'] and parameter[2][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper']]"
		[Register ("decodeWithBitmap", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)[Lcom/galvorio/torrelio/ml/scan/TorrelioScan;", "GetDecodeWithBitmap_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.ML.Scan.TorrelioScan[] DecodeWithBitmap (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper p0, global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Arguments are packed in the order of the JNI signature; either one may be null
				// and is then sent as a zero handle.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("decodeWithBitmap.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)[Lcom/galvorio/torrelio/ml/scan/TorrelioScan;", this, __args);
				// The returned Java array is copied into a new managed TorrelioScan array and the local
				// reference is given up in the process; changing the array afterwards does not
				// affect the Java side.
				return (Com.Galvorio.Torrelio.ML.Scan.TorrelioScan[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Galvorio.Torrelio.ML.Scan.TorrelioScan));
			} finally {
				GC.KeepAlive (p0);
				// Both arguments are kept alive, since either handle could otherwise become
				// invalid during the call.
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Cached delegate for queryDeepLinkInfo, built on first request.
		/// </summary>
		static Delegate cb_queryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
#pragma warning disable 0169
		static Delegate GetQueryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler ()
		{
			if (cb_queryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ == null)
				cb_queryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_QueryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_);
			return cb_queryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_;
		}

		static IntPtr n_QueryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Hmsscankit.Api.RemoteDecoderDelegateDefault> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (native_p0, JniHandleOwnership.DoNotTransfer);
			// The override receives p0 as a wrapper over the caller's reference and may return
			// null.
			IObjectWrapper __ret = __this.QueryDeepLinkInfo (p0);
			// As in n_BuildBitmap, the result goes back to Java as a fresh local reference.
			return JNIEnv.ToLocalJniHandle (__ret);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.hmsscankit.api']/interface[@name='IRemoteDecoderDelegate.Default']/method[@name='queryDeepLinkInfo' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.feature.dynamic.IObjectWrapper']]"
		[Register ("queryDeepLinkInfo", "(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;", "GetQueryDeepLinkInfo_Lcom_galvorio_torrelio_feature_dynamic_IObjectWrapper_Handler")]
		public virtual unsafe global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper QueryDeepLinkInfo (global::Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper p0)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Same dispatch rule as AsBinder: a call from a subclass reaches this Java method
				// without virtual dispatch.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("queryDeepLinkInfo.(Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;)Lcom/galvorio/torrelio/feature/dynamic/IObjectWrapper;", this, __args);
				return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Feature.Dynamic.IObjectWrapper> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps p0 reachable until queryDeepLinkInfo returns on the Java side.
				GC.KeepAlive (p0);
			}
		}

	}
}
