/*
 * Wraps a Java object built from a string that holds three object fields and two string fields,
 * and implements IJsonProvider through ToJson. Each property reads or writes one Java instance
 * field through _members, by field name and type signature, and converts references in both
 * directions. Five virtual methods share the Java name a and differ only by signature. Each of
 * them has a cached delegate and a static handler so Java calls reach managed overrides, while
 * calls made from C# use virtual invocation into Java. Each Register attribute names its handler
 * by string, so the handler names and connector strings must stay in step.
 */
using Android.Runtime;
using Java.Interop;
using Org.Json;
using System;
using System.Collections.Generic;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
	[global::Android.Runtime.RegisterAttribute("com/galvorio/torrelio/scankit/p/K", DoNotGenerateAcw=true)]
	public class ScanSession3 : global::Java.Lang.Object, global::Com.Galvorio.Torrelio.Scankit.Core.IJsonProvider {
		/// <summary>
		/// The getter reads field b as a local reference and wraps it. TransferLocalRef hands that
		/// reference to the wrapper, which releases it rather than leaving it alive.
		/// </summary>
		[global::Android.Runtime.Register ("b")]
		public global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase ScanInfo {
			get {
				global::Java.Interop.JniObjectReference __ret = _members.InstanceFields.GetObjectValue ("b.Lcom/galvorio/torrelio/scankit/p/H;", this);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				// A temporary local reference is made for the value and deleted once the Java
				// field has been set. The field keeps the object independently of this temporary
				// reference.
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value); try { 
				_members.InstanceFields.SetValue ("b.Lcom/galvorio/torrelio/scankit/p/H;", this, new JniObjectReference (native_value));
				} finally { global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value); }		}
		}

		/// <summary>
		/// Same read and write pattern as ScanInfo, on field c with its own type signature.
		/// </summary>
		[global::Android.Runtime.Register ("c")]
		public global::Com.Galvorio.Torrelio.Scankit.Core.ScanCode ScanCode {
			get {
				global::Java.Interop.JniObjectReference __ret = _members.InstanceFields.GetObjectValue ("c.Lcom/galvorio/torrelio/scankit/p/I;", this);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanCode> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value); try { 
				_members.InstanceFields.SetValue ("c.Lcom/galvorio/torrelio/scankit/p/I;", this, new JniObjectReference (native_value));
				} finally { global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value); }		}
		}

		/// <summary>
		/// Field d is read back as an IJsonProvider. ScanSession3 implements that interface, so a
		/// session, or any other provider, can be stored here.
		/// </summary>
		[global::Android.Runtime.Register ("d")]
		public global::Com.Galvorio.Torrelio.Scankit.Core.IJsonProvider Listener {
			get {
				global::Java.Interop.JniObjectReference __ret = _members.InstanceFields.GetObjectValue ("d.Lcom/galvorio/torrelio/scankit/p/L;", this);
				return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.IJsonProvider> (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value); try { 
				_members.InstanceFields.SetValue ("d.Lcom/galvorio/torrelio/scankit/p/L;", this, new JniObjectReference (native_value));
				} finally { global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value); }		}
		}

		/// <summary>
		/// Strings cross as Java string references. The getter converts the returned reference and
		/// releases it. The setter builds a reference with NewString and frees it after the field
		/// is set.
		/// </summary>
		[global::Android.Runtime.Register ("e")]
		public string Text {
			get {
				global::Java.Interop.JniObjectReference __ret = _members.InstanceFields.GetObjectValue ("e.Ljava/lang/String;", this);
				return global::Android.Runtime.JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);				try { 
				_members.InstanceFields.SetValue ("e.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally { global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value); }			}
		}

		/// <summary>
		/// Same string handling as Text, on field f.
		/// </summary>
		[global::Android.Runtime.Register ("f")]
		public string Label {
			get {
				global::Java.Interop.JniObjectReference __ret = _members.InstanceFields.GetObjectValue ("f.Ljava/lang/String;", this);
				return global::Android.Runtime.JNIEnv.GetString (__ret.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set  {
				IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);				try { 
				_members.InstanceFields.SetValue ("f.Ljava/lang/String;", this, new JniObjectReference (native_value));
				} finally { global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value); }			}
		}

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
		/// Lets the runtime and subclasses wrap an existing Java reference without running the Java
		/// constructor.
		/// </summary>
		protected ScanSession3 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/constructor[@name='K' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe ScanSession3 (string p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// An already bound peer returns early, so no second Java object is created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// Allocation, SetHandle and FinishCreateInstance must run in this order so the
				// Java constructor executes on an object already attached to this peer. The local
				// string reference for p0 is freed afterwards in every case.
				global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Static table holding the Java class binding. Every field accessor, method and
		/// constructor in this class resolves through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/galvorio/torrelio/scankit/p/K", typeof (ScanSession3));
		/// <summary>
		/// Filled on first request with the delegate for ToJson's Java-to-managed path, then
		/// reused.
		/// </summary>
		static global::System.Delegate cb_a;
#pragma warning disable 0169
		static global::System.Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		/// <summary>
		/// Entry point when Java calls the parameterless a() on this object. It finds the managed
		/// peer and returns its JSON object as a new local reference for the Java caller.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle ( __this.ToJson());
		}
#pragma warning restore 0169

		static global::System.Delegate cb_a_Lcom_galvorio_torrelio_scankit_p_H_;
#pragma warning disable 0169
		/// <summary>
		/// Named by string in OnScanInfo's Register attribute. Renaming it breaks the
		/// Java-to-managed route for that overload.
		/// </summary>
		static global::System.Delegate GetA_Lcom_galvorio_torrelio_scankit_p_H_Handler ()
		{
			if (cb_a_Lcom_galvorio_torrelio_scankit_p_H_ == null)
				cb_a_Lcom_galvorio_torrelio_scankit_p_H_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Lcom_galvorio_torrelio_scankit_p_H_);
			return cb_a_Lcom_galvorio_torrelio_scankit_p_H_;
		}

		static void n_A_Lcom_galvorio_torrelio_scankit_p_H_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument reference belongs to the Java caller, so it is wrapped with
			// DoNotTransfer and is not released here.
			global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnScanInfo (p0);
		}
#pragma warning restore 0169

		static global::System.Delegate cb_a_Lcom_galvorio_torrelio_scankit_p_I_;
#pragma warning disable 0169
		static global::System.Delegate GetA_Lcom_galvorio_torrelio_scankit_p_I_Handler ()
		{
			if (cb_a_Lcom_galvorio_torrelio_scankit_p_I_ == null)
				cb_a_Lcom_galvorio_torrelio_scankit_p_I_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Lcom_galvorio_torrelio_scankit_p_I_);
			return cb_a_Lcom_galvorio_torrelio_scankit_p_I_;
		}

		/// <summary>
		/// Same flow as the ResultListenerBase handler, but for the ScanCode overload of a.
		/// </summary>
		static void n_A_Lcom_galvorio_torrelio_scankit_p_I_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanCode p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanCode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnScanCode (p0);
		}
#pragma warning restore 0169

		static global::System.Delegate cb_a_Ljava_lang_String_;
#pragma warning disable 0169
		static global::System.Delegate GetA_Ljava_lang_String_Handler ()
		{
			if (cb_a_Ljava_lang_String_ == null)
				cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_String_);
			return cb_a_Ljava_lang_String_;
		}

		static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java string is converted without taking ownership, so its reference stays with
			// the caller.
			string p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnMessage (p0);
		}
#pragma warning restore 0169

		static global::System.Delegate cb_a_Ljava_util_List_;
#pragma warning disable 0169
		static global::System.Delegate GetA_Ljava_util_List_Handler ()
		{
			if (cb_a_Ljava_util_List_ == null)
				cb_a_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_util_List_);
			return cb_a_Ljava_util_List_;
		}

		static void n_A_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanSession3> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming java.util.List is presented as an IList of ScanDataBridge without
			// taking ownership of the list reference.
			global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge> p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPointList (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
		public virtual unsafe global::Org.Json.JSONObject ToJson ()
		{
			// The id combines name and signature, which keeps this a() apart from the four
			// one-argument overloads that share the Java name.
			const string __id = "a.()Lorg/json/JSONObject;";
			try {
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The returned local reference is handed to the wrapper, so it is freed rather
				// than left alive.
				return global::Java.Lang.Object.GetObject<Org.Json.JSONObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.scankit.p.H']]"
		[global::Android.Runtime.Register ("a", "(Lcom/galvorio/torrelio/scankit/p/H;)V", "GetA_Lcom_galvorio_torrelio_scankit_p_H_Handler")]
		public virtual unsafe void OnScanInfo (global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase p0)
		{
			const string __id = "a.(Lcom/galvorio/torrelio/scankit/p/H;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				// Virtual invocation, so an override on the object's runtime class is used when
				// this is called from C#.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0 alive until after the call so that its handle stays valid.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.scankit.p.I']]"
		[global::Android.Runtime.Register ("a", "(Lcom/galvorio/torrelio/scankit/p/I;)V", "GetA_Lcom_galvorio_torrelio_scankit_p_I_Handler")]
		public virtual unsafe void OnScanCode (global::Com.Galvorio.Torrelio.Scankit.Core.ScanCode p0)
		{
			const string __id = "a.(Lcom/galvorio/torrelio/scankit/p/I;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Same null handling and lifetime rule as OnScanInfo, with the ScanCode signature.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
		public virtual unsafe void OnMessage (string p0)
		{
			const string __id = "a.(Ljava/lang/String;)V";
			// The message is copied into a Java string local reference, which is freed in the
			// finally block even if the Java call throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='K']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.util.List']]"
		[global::Android.Runtime.Register ("a", "(Ljava/util/List;)V", "GetA_Ljava_util_List_Handler")]
		public virtual unsafe void OnPointList (global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge> p0)
		{
			const string __id = "a.(Ljava/util/List;)V";
			// Converts the managed list into a Java list local reference for the call. The
			// reference is deleted afterwards, and p0 is kept alive until then.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
