/*
 * Wraps a Java class and its nested enums so that C# code can call into Java objects and Java can
 * call back into managed overrides. A call from C#, such as Open or ReadTimeout, passes through
 * the static _members table, which looks up the Java method by a "name.signature" key and invokes
 * it through JNI. A call from Java reaches a static n_ callback, which finds the managed peer for
 * the Java object and calls the same virtual member. The Register attributes name the
 * Get...Handler methods that lazily create and cache those callbacks in the static cb_ fields. The
 * nested enum types read their constants from Java static fields on each access.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	/// <summary>
	/// <para>r902Command: R902 command encapsulation</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/r902Command", DoNotGenerateAcw=true)]
	public partial class R902Command : global::Java.Lang.Object {
		/// <summary>
		/// Each cached callback delegate stays null until its Get...Handler method first runs and
		/// is then reused. Being static, one delegate serves every instance.
		/// </summary>
		static Delegate? cb_GetReadTimeout;
		static Delegate? cb_SetReadTimeout_I;
		static Delegate? cb_GetUrlAddr;
		static Delegate? cb_SetUrlAddr_Lcom_garveza_ReaderIpInfo_;
		static Delegate? cb_BsTream;
		static Delegate? cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_;
		static Delegate? cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB;
		static Delegate? cb_CleaerBuffer;
		static Delegate? cb_Close;
		static Delegate? cb_Mac;
		static Delegate? cb_NetSet;
		static Delegate? cb_Open;
		/// <summary>
		/// This is the JNI handle of the Java class that _members resolved, shared by all instances
		/// of this type.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The Register attribute on the ReadTimeout getter names this method, so it is the entry
		/// point that supplies the Java-to-managed callback. JNINativeWrapper.CreateDelegate wraps
		/// n_GetReadTimeout so the call can be marshalled across JNI.
		/// </summary>
		private static Delegate GetGetReadTimeoutHandler ()
		{
			if (cb_GetReadTimeout == null)
				cb_GetReadTimeout = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetReadTimeout);
			return cb_GetReadTimeout;
		}

		/// <summary>
		/// Java passes its own object as native__this. GetObject with DoNotTransfer finds or
		/// creates the managed peer without taking ownership of that reference, since Java still
		/// owns it. Reading the virtual ReadTimeout then runs any managed override.
		/// </summary>
		static int n_GetReadTimeout (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ReadTimeout;
		}

		private static Delegate GetSetReadTimeout_IHandler ()
		{
			if (cb_SetReadTimeout_I == null)
				cb_SetReadTimeout_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetReadTimeout_I);
			return cb_SetReadTimeout_I;
		}

		/// <summary>
		/// The int from Java passes through unchanged to the virtual setter, so a managed subclass
		/// override sees the same value Java supplied.
		/// </summary>
		static void n_SetReadTimeout_I (IntPtr jnienv, IntPtr native__this, int tm)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ReadTimeout = tm;
		}

		static Delegate GetGetUrlAddrHandler ()
		{
			if (cb_GetUrlAddr == null)
				cb_GetUrlAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetUrlAddr);
			return cb_GetUrlAddr;
		}

		static IntPtr n_GetUrlAddr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result goes back to Java as a new local reference, and a null UrlAddr
			// returns as a Java null.
			return JNIEnv.ToLocalJniHandle (__this.UrlAddr);
		}

		private static Delegate GetSetUrlAddr_Lcom_garveza_ReaderIpInfo_Handler ()
		{
			if (cb_SetUrlAddr_Lcom_garveza_ReaderIpInfo_ == null)
				cb_SetUrlAddr_Lcom_garveza_ReaderIpInfo_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetUrlAddr_Lcom_garveza_ReaderIpInfo_);
			return cb_SetUrlAddr_Lcom_garveza_ReaderIpInfo_;
		}

		static void n_SetUrlAddr_Lcom_garveza_ReaderIpInfo_ (IntPtr jnienv, IntPtr native__this, IntPtr native_rif)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// There is no null-forgiving operator here, so a null Java argument reaches the
			// UrlAddr setter as null.
			global::Com.Garveza.ReaderIpInfo? rif = global::Java.Lang.Object.GetObject<global::Com.Garveza.ReaderIpInfo> (native_rif, JniHandleOwnership.DoNotTransfer);
			__this.UrlAddr = rif;
		}

		static Delegate GetBsTreamHandler ()
		{
			if (cb_BsTream == null)
				cb_BsTream = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_BsTream);
			return cb_BsTream;
		}

		static IntPtr n_BsTream (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The ICommunication returned by the managed BsTream is handed back to Java as a fresh
			// local reference.
			return JNIEnv.ToLocalJniHandle (__this.BsTream ());
		}

		static Delegate GetBuild_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_Handler ()
		{
			if (cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_ == null)
				cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_);
			return cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_;
		}

		static IntPtr n_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_ (IntPtr jnienv, IntPtr native__this, IntPtr native_Rcc)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.R902Command.R902CmdCodeE? rcc = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (native_Rcc, JniHandleOwnership.DoNotTransfer)!;
			// NewArray copies the managed byte[] result into a new Java byte array, which becomes
			// the return value seen by Java.
			return JNIEnv.NewArray (__this.Build_ToOp_Cmds (rcc));
		}

		static Delegate GetBuild_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayBHandler ()
		{
			if (cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB == null)
				cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB);
			return cb_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB;
		}

		static IntPtr n_Build_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_Rcc, IntPtr native_data)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Garveza.R902Command.R902CmdCodeE? rcc = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (native_Rcc, JniHandleOwnership.DoNotTransfer)!;
			// The Java array is copied into a new managed array before the override runs. If data
			// is not null, it is copied back afterwards, so writes made by the override reach the
			// caller's Java array. For example, if the override sets data[0] to 5, element 0 of
			// the Java array also becomes 5.
			byte[]? data = (byte[]?) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.Build_ToOp_Cmds (rcc, data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}

		static Delegate GetCleaerBufferHandler ()
		{
			if (cb_CleaerBuffer == null)
				cb_CleaerBuffer = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_CleaerBuffer);
			return cb_CleaerBuffer;
		}

		static void n_CleaerBuffer (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.CleaerBuffer ();
		}

		static Delegate GetCloseHandler ()
		{
			if (cb_Close == null)
				cb_Close = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Close);
			return cb_Close;
		}

		static void n_Close (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Close ();
		}

		static Delegate GetMacHandler ()
		{
			if (cb_Mac == null)
				cb_Mac = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Mac);
			return cb_Mac;
		}

		static IntPtr n_Mac (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed string is converted to a new Java String for the return value.
			return JNIEnv.NewString (__this.Mac ());
		}

		static Delegate GetNetSetHandler ()
		{
			if (cb_NetSet == null)
				cb_NetSet = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_NetSet);
			return cb_NetSet;
		}

		/// <summary>
		/// The boolean result of the virtual NetSet passes straight back to Java.
		/// </summary>
		static bool n_NetSet (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.NetSet ();
		}

		static Delegate GetOpenHandler ()
		{
			if (cb_Open == null)
				cb_Open = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Open);
			return cb_Open;
		}

		static void n_Open (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.R902Command __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.Open ();
		}

		/// <summary>
		/// Every method and field lookup in this class goes through this table, which is bound to
		/// the Java class named in the Register attribute and to this managed type. For a managed
		/// subclass, the InvokeVirtual calls made through it use a non-virtual call on this Java
		/// class. That way, calling base from an override reaches the Java code instead of looping
		/// back into the override.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command", typeof (R902Command));
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Overriding this makes the Java.Lang.Object base use this type's member table rather
			// than its own.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// ThresholdClass and ThresholdType report this class and type to the base, which
			// compares them with the runtime type when choosing how to dispatch calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// This constructor is used when wrapping a Java object that already exists. The transfer
		/// argument states whether this peer takes over the given reference.
		/// </summary>
		protected R902Command (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe R902Command () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If a handle is already set, the peer was activated for an existing Java object, so
			// creating a second Java instance is skipped.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// Passing the runtime type lets a managed subclass create the Java class registered
			// for that subclass rather than the base Java class.
			global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			// The handle is attached before FinishCreateInstance runs the Java constructor, so any
			// callback made during construction can already find this peer. TransferLocalRef lets
			// the peer take over and release the local reference.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		public virtual unsafe int ReadTimeout {
			[global::Android.Runtime.Register ("GetReadTimeout", "()I", "GetGetReadTimeoutHandler")]
			get {
				// The key must match the Java method's name and JNI signature exactly, or the
				// method lookup fails at runtime.
				const string __id = "GetReadTimeout.()I";
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}
			[global::Android.Runtime.Register ("SetReadTimeout", "(I)V", "GetSetReadTimeout_IHandler")]
			set {
				const string __id = "SetReadTimeout.(I)V";
				// A single stack-allocated JNI argument holds the int. It lives only for the
				// duration of this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}
		}

		public virtual unsafe global::Com.Garveza.ReaderIpInfo? UrlAddr {
			[global::Android.Runtime.Register ("GetUrlAddr", "()Lcom/garveza/ReaderIpInfo;", "GetGetUrlAddrHandler")]
			get {
				const string __id = "GetUrlAddr.()Lcom/garveza/ReaderIpInfo;";
				// TransferLocalRef hands the returned local reference to GetObject, which releases
				// it after wrapping. A Java null comes back as null.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.ReaderIpInfo> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("SetUrlAddr", "(Lcom/garveza/ReaderIpInfo;)V", "GetSetUrlAddr_Lcom_garveza_ReaderIpInfo_Handler")]
			set {
				const string __id = "SetUrlAddr.(Lcom/garveza/ReaderIpInfo;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is passed as IntPtr.Zero, which Java receives as null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// KeepAlive keeps value reachable until the Java call returns, so its peer and
					// handle cannot be collected mid-call.
					global::System.GC.KeepAlive (value);
				}
			}
		}

		[global::Android.Runtime.Register ("BsTream", "()Lcom/communication/inf/Communication;", "GetBsTreamHandler")]
		public virtual unsafe global::Com.Communication.Inf.ICommunication? BsTream ()
		{
			const string __id = "BsTream.()Lcom/communication/inf/Communication;";
			// The returned Java object is wrapped as an ICommunication, and the local reference is
			// transferred so it is released after wrapping.
			return global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("Build_ToOp_Cmds", "(Lcom/garveza/r902Command$R902CmdCodeE;)[B", "GetBuild_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_Handler")]
		public virtual unsafe byte[] Build_ToOp_Cmds (global::Com.Garveza.R902Command.R902CmdCodeE? Rcc)
		{
			const string __id = "Build_ToOp_Cmds.(Lcom/garveza/r902Command$R902CmdCodeE;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Rcc is sent to Java as a null enum reference.
				__args [0] = new JniArgumentValue ((Rcc == null) ? IntPtr.Zero : ((global::Java.Lang.Object) Rcc).Handle);
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// GetArray copies the Java byte array into a new managed array and releases the
				// local reference because of TransferLocalRef.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::System.GC.KeepAlive (Rcc);
			}
		}

		[global::Android.Runtime.Register ("Build_ToOp_Cmds", "(Lcom/garveza/r902Command$R902CmdCodeE;[B)[B", "GetBuild_ToOp_Cmds_Lcom_garveza_r902Command_R902CmdCodeE_arrayBHandler")]
		public virtual unsafe byte[] Build_ToOp_Cmds (global::Com.Garveza.R902Command.R902CmdCodeE? Rcc, byte[]? data)
		{
			// The managed bytes are copied into a new Java array before the call. For null data,
			// NewArray yields IntPtr.Zero, so Java receives null.
			IntPtr native_data = JNIEnv.NewArray (data);

			const string __id = "Build_ToOp_Cmds.(Lcom/garveza/r902Command$R902CmdCodeE;[B)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((Rcc == null) ? IntPtr.Zero : ((global::Java.Lang.Object) Rcc).Handle);
				__args [1] = new JniArgumentValue (native_data);
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The copy back must come before DeleteLocalRef so that writes Java made to the
				// array reach the caller's data. After that, the local reference is freed. When
				// data is null, no Java array was created, so there is nothing to copy or free.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				global::System.GC.KeepAlive (Rcc);
				// Both arguments are kept reachable until the call and the copy-back have
				// finished.
				global::System.GC.KeepAlive (data);
			}
		}

		[global::Android.Runtime.Register ("CleaerBuffer", "()V", "GetCleaerBufferHandler")]
		public virtual unsafe void CleaerBuffer ()
		{
			const string __id = "CleaerBuffer.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("Close", "()V", "GetCloseHandler")]
		public virtual unsafe void Close ()
		{
			const string __id = "Close.()V";
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// This static method converts a managed IList into a Java List, calls the Java static
		/// method, and returns its byte array as a new managed array. No instance is needed.
		/// </summary>
		[global::Android.Runtime.Register ("CollectionTobyteArray", "(Ljava/util/List;)[B", "")]
		public static unsafe byte[] CollectionTobyteArray (global::System.Collections.IList list)
		{
			// ToLocalJniHandle creates a Java list holding the elements. The finally block deletes
			// it even when the Java call throws.
			IntPtr native_list = global::Android.Runtime.JavaList.ToLocalJniHandle (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("CollectionTobyteArray.(Ljava/util/List;)[B", __args);
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_list);
				global::System.GC.KeepAlive (list);
			}
		}

		[global::Android.Runtime.Register ("CollectionTointArray", "(Ljava/util/List;)[I", "")]
		public static unsafe int[] CollectionTointArray (global::System.Collections.IList list)
		{
			IntPtr native_list = global::Android.Runtime.JavaList.ToLocalJniHandle (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				// The same pattern applies here, except that the result is a Java int array copied
				// into a managed int[].
				global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("CollectionTointArray.(Ljava/util/List;)[I", __args);
				return (int[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
			} finally {
				JNIEnv.DeleteLocalRef (native_list);
				global::System.GC.KeepAlive (list);
			}
		}

		[global::Android.Runtime.Register ("Mac", "()Ljava/lang/String;", "GetMacHandler")]
		public virtual unsafe string? Mac ()
		{
			const string __id = "Mac.()Ljava/lang/String;";
			// GetString converts the Java String result and releases its local reference. A Java
			// null becomes null.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("NetSet", "()Z", "GetNetSetHandler")]
		public virtual unsafe bool NetSet ()
		{
			const string __id = "NetSet.()Z";
			// The Java boolean result is returned as is.
			return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
		}

		[global::Android.Runtime.Register ("Open", "()V", "GetOpenHandler")]
		public virtual unsafe void Open ()
		{
			const string __id = "Open.()V";
			// Like Close and CleaerBuffer, this takes no arguments and returns nothing, so failure
			// can only surface as a Java exception thrown across JNI.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
		}

		/// <summary>
		/// <para>FilterBankE: filter area enum</para>
		/// </summary>
		[global::Android.Runtime.Register ("com/garveza/r902Command$FilterBankE", DoNotGenerateAcw=true)]
		public sealed class FilterBankE : global::Java.Lang.Enum {
			/// <summary>
			/// Each read fetches the Java static field again through _members and wraps the enum
			/// constant it holds.
			/// </summary>
			[global::Android.Runtime.Register ("EPCFilterBank")]
			public static global::Com.Garveza.R902Command.FilterBankE? EPCFilterBank {
				get {
					const string __id = "EPCFilterBank.Lcom/garveza/r902Command$FilterBankE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("NoFilterBank")]
			public static global::Com.Garveza.R902Command.FilterBankE? NoFilterBank {
				get {
					const string __id = "NoFilterBank.Lcom/garveza/r902Command$FilterBankE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TagIDFilterBank")]
			public static global::Com.Garveza.R902Command.FilterBankE? TagIDFilterBank {
				get {
					const string __id = "TagIDFilterBank.Lcom/garveza/r902Command$FilterBankE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("TIDFilterBank")]
			public static global::Com.Garveza.R902Command.FilterBankE? TIDFilterBank {
				get {
					const string __id = "TIDFilterBank.Lcom/garveza/r902Command$FilterBankE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("USERFilterBank")]
			public static global::Com.Garveza.R902Command.FilterBankE? USERFilterBank {
				get {
					const string __id = "USERFilterBank.Lcom/garveza/r902Command$FilterBankE;";
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This returns the JNI class handle for this nested enum, resolved through its own
			/// _members table rather than the outer class's table.
			/// </summary>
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
			/// The constructor is internal, so instances arise only by wrapping constants that Java
			/// returns, matching the fixed set of Java enum values.
			/// </summary>
			internal FilterBankE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// This table is separate from the outer class's table. Static field keys have the form
			/// "name.type signature" and must match the Java declaration exactly.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$FilterBankE", typeof (FilterBankE));

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$FilterBankE;", "")]
			public static unsafe global::Com.Garveza.R902Command.FilterBankE? ValueOf (string? name)
			{
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$FilterBankE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java String created for the name is freed whether valueOf succeeds or
					// throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/r902Command$FilterBankE;", "")]
			public static unsafe global::Com.Garveza.R902Command.FilterBankE[]? Values ()
			{
				// The Java array of constants is copied into a new managed array of wrapped
				// FilterBankE values, and the local reference is released.
				return (global::Com.Garveza.R902Command.FilterBankE[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/r902Command$FilterBankE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R902Command.FilterBankE));
			}
		}

		/// <summary>
		/// <para>InventoryWay: Multi-label anti-collision operation mode</para>
		/// </summary>
		[global::Android.Runtime.Register ("com/garveza/r902Command$InventoryWay", DoNotGenerateAcw=true)]
		public sealed class InventoryWay : global::Java.Lang.Enum {
			/// <summary>
			/// Like the FilterBankE constants, each read fetches the Java static field again and
			/// wraps it.
			/// </summary>
			[global::Android.Runtime.Register ("Mulit")]
			public static global::Com.Garveza.R902Command.InventoryWay? Mulit {
				get {
					const string __id = "Mulit.Lcom/garveza/r902Command$InventoryWay;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.InventoryWay> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("Single")]
			public static global::Com.Garveza.R902Command.InventoryWay? Single {
				get {
					const string __id = "Single.Lcom/garveza/r902Command$InventoryWay;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.InventoryWay> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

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
			/// As with FilterBankE, only wrapped Java constants create instances of this type.
			/// </summary>
			internal InventoryWay (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			/// <summary>
			/// This lookup table is bound to the InventoryWay Java enum and is separate from the
			/// other two tables.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$InventoryWay", typeof (InventoryWay));

			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$InventoryWay;", "")]
			public static unsafe global::Com.Garveza.R902Command.InventoryWay? ValueOf (string? name)
			{
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					global::Java.Interop.JniObjectReference __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$InventoryWay;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.InventoryWay> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/r902Command$InventoryWay;", "")]
			public static unsafe global::Com.Garveza.R902Command.InventoryWay[]? Values ()
			{
				// The result is a new managed array each call, so changing it does not affect
				// Java's constants.
				return (global::Com.Garveza.R902Command.InventoryWay[]?) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/r902Command$InventoryWay;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R902Command.InventoryWay));
			}
		}

		/// <summary>
		/// <para>MetadataFlagE: tag metadata encapsulation information type enumeration</para>
		/// </summary>
		[global::Android.Runtime.Register ("com/garveza/r902Command$MetadataFlagE", DoNotGenerateAcw=true)]
		public sealed partial class MetadataFlagE : global::Java.Lang.Enum {
			/// <summary>
			/// This enum is declared partial, so its other members may sit in another part of the
			/// class. Each constant is read from its Java static field on every access.
			/// </summary>
			[global::Android.Runtime.Register ("MetadataFlag_AntenaID")]
			public static global::Com.Garveza.R902Command.MetadataFlagE? MetadataFlagAntenaID {
				get {
					const string __id = "MetadataFlag_AntenaID.Lcom/garveza/r902Command$MetadataFlagE;";
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.MetadataFlagE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("MetadataFlag_Frequency")]
			public static global::Com.Garveza.R902Command.MetadataFlagE? MetadataFlagFrequency {
				get {
					const string __id = "MetadataFlag_Frequency.Lcom/garveza/r902Command$MetadataFlagE;";
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.MetadataFlagE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("MetadataFlag_RSSI")]
			public static global::Com.Garveza.R902Command.MetadataFlagE? MetadataFlagRSSI {
				get {
					const string __id = "MetadataFlag_RSSI.Lcom/garveza/r902Command$MetadataFlagE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.MetadataFlagE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("MetadataFlag_TagReadCount")]
			public static global::Com.Garveza.R902Command.MetadataFlagE? MetadataFlagTagReadCount {
				get {
					const string __id = "MetadataFlag_TagReadCount.Lcom/garveza/r902Command$MetadataFlagE;";

					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.MetadataFlagE> (_members.StaticFields.GetObjectValue (__id).Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// This returns the JNI class handle for MetadataFlagE, taken from the _members table
			/// that this type uses.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}
		}
	}
}
