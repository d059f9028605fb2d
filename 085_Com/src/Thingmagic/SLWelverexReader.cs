/*
 * Exposes a Java reader class to managed code over JNI and lets managed subclasses override its
 * virtual methods. Each bridged member follows one path. The public virtual member marshals its
 * arguments into a stack-allocated JniArgumentValue array, invokes the Java method through the
 * shared _members table by its name-and-signature id, and converts the result back. In the other
 * direction, a static n_ callback, reached through a lazily cached delegate, finds the managed
 * peer for the Java this and calls that same virtual member, so an override runs. Local JNI
 * references made for arguments are deleted in finally blocks, and GC.KeepAlive holds managed
 * argument objects until each Java call returns.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
	[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader", DoNotGenerateAcw=true)]
	public partial class SLWelverexReader : global::Java.Lang.Object {


		/// <summary>
		/// Reads and writes the Java field comm directly through its JNI field id; no Java getter
		/// or setter is involved. The id string pairs the field name with its JNI type, so renaming
		/// the Java field or changing its type breaks both accessors.
		/// </summary>
		[Register ("comm")]
		public global::Com.Communication.Inf.ICommunication Comm {
			// TransferLocalRef hands the local reference returned by the field read to the managed
			// wrapper, which releases it; a null field yields a null wrapper.
			get { return global::Java.Lang.Object.GetObject<global::Com.Communication.Inf.ICommunication> (_members.InstanceFields.GetObjectValue ("comm.Lcom/communication/inf/Communication;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// A fresh local reference is made for SetValue to read, and the finally deletes it
				// whether or not SetValue throws, so repeated sets do not fill the JNI local
				// reference table.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("comm.Lcom/communication/inf/Communication;", this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// JNI class handle of the bound Java class, taken from the static _members table; it is
		/// not a new reference, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report this binding's Java class and managed type to
		/// the base class; both come from the static _members, so a subclass reports the same
		/// values.
		/// </summary>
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
		/// Wraps an existing Java object; transfer says whether this peer takes over the passed
		/// reference or only borrows it.
		/// </summary>
		protected SLWelverexReader (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[Register (".ctor", "()V", "")]
		public unsafe SLWelverexReader () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// JNI signature of the Java no-argument constructor: no parameters, void return.
			const string __id = "()V";

			// A nonzero handle means the Java object already exists, for example when Java created
			// it and the runtime is now building its managed peer, so no second Java instance is
			// made.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			// The managed runtime type is passed so that a subclass gets a Java peer of its own
			// registered type, not a plain SLWelverexReader.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), null);
			// SetHandle takes ownership of the new local reference before FinishCreateInstance
			// completes construction, so the peer is linked to its Java object by the time
			// construction finishes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		[Register (".ctor", "(Lcom/communication/inf/Communication;)V", "")]
		public unsafe SLWelverexReader (global::Com.Communication.Inf.ICommunication ccomm) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			const string __id = "(Lcom/communication/inf/Communication;)V";

			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null ccomm is passed as a Java null; otherwise the wrapper's existing handle
				// is passed without creating a new reference.
				__args [0] = new JniArgumentValue ((ccomm == null) ? IntPtr.Zero : ((global::Java.Lang.Object) ccomm).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps ccomm's wrapper reachable until the constructor call returns, so the
				// handle placed in __args is not released by a collection mid-call.
				GC.KeepAlive (ccomm);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed calls of getWorkProfile; it stays null until
		/// GetGetWorkProfileHandler first runs.
		/// </summary>
		static Delegate cb_getWorkProfile;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on the WorkProfile getter. The runtime requests it when
		/// registering a managed subclass that overrides the property, and later requests reuse the
		/// cached delegate. JNINativeWrapper.CreateDelegate wraps the callback so a managed
		/// exception becomes a Java exception instead of crossing the JNI boundary.
		/// </summary>
		static Delegate GetGetWorkProfileHandler ()
		{
			if (cb_getWorkProfile == null)
				cb_getWorkProfile = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetWorkProfile);
			return cb_getWorkProfile;
		}

		/// <summary>
		/// Entry point from Java. DoNotTransfer leaves the incoming this reference owned by JNI.
		/// The call goes through the virtual property, so a managed override, not the forwarding
		/// getter below, produces the value.
		/// </summary>
		static int n_GetWorkProfile (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.WorkProfile;
		}
#pragma warning restore 0169

		static Delegate cb_setWorkProfile_I;
#pragma warning disable 0169
		static Delegate GetSetWorkProfile_IHandler ()
		{
			if (cb_setWorkProfile_I == null)
				cb_setWorkProfile_I = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, int>) n_SetWorkProfile_I);
			return cb_setWorkProfile_I;
		}

		/// <summary>
		/// Same pattern as n_GetWorkProfile; profileId arrives as a Java int and is stored through
		/// the virtual setter.
		/// </summary>
		static void n_SetWorkProfile_I (IntPtr jnienv, IntPtr native__this, int profileId)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WorkProfile = profileId;
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards to Java getWorkProfile and setWorkProfile. Virtual invocation means a Java
		/// subclass override runs if the object has one. The int passes through unchanged, with no
		/// range check on this side.
		/// </summary>
		public virtual unsafe int WorkProfile {
			[Register ("getWorkProfile", "()I", "GetGetWorkProfileHandler")]
			get {
				const string __id = "getWorkProfile.()I";
				try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			[Register ("setWorkProfile", "(I)V", "GetSetWorkProfile_IHandler")]
			set {
				const string __id = "setWorkProfile.(I)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (value);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
				}
			}
		}

		/// <summary>
		/// Cache for the AsyncStartReading__ callback; the suffix spells the JNI parameter list:
		/// short, byte, short, then three java.util.List values.
		/// </summary>
		static Delegate cb_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_;
#pragma warning disable 0169
		static Delegate GetAsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_Handler ()
		{
			if (cb_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_ == null)
				cb_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, short, sbyte, short, IntPtr, IntPtr, IntPtr>) n_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_);
			return cb_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_;
		}

		/// <summary>
		/// Each Java list is wrapped as a JavaList over the same Java object with DoNotTransfer. An
		/// override that changes a list therefore changes the caller's Java list, and the wrapper
		/// does not own the reference.
		/// </summary>
		static void n_AsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_ (IntPtr jnienv, IntPtr native__this, short metadataflag, sbyte option, short serchflag, IntPtr native_accpwd, IntPtr native_filterdaata, IntPtr native_emddata)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Java.Lang.Byte> accpwd = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.FromJniHandle (native_accpwd, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Java.Lang.Byte> filterdaata = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.FromJniHandle (native_filterdaata, JniHandleOwnership.DoNotTransfer);
			global::System.Collections.Generic.IList<global::Java.Lang.Byte> emddata = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.FromJniHandle (native_emddata, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStartReading__ (metadataflag, option, serchflag, accpwd, filterdaata, emddata);
		}
#pragma warning restore 0169

		/// <summary>
		/// In the signature (SBSLjava/util/List;Ljava/util/List;Ljava/util/List;)V, S maps to short
		/// and B to sbyte because Java byte is signed, so option runs from -128 to 127.
		/// </summary>
		[Register ("AsyncStartReading__", "(SBSLjava/util/List;Ljava/util/List;Ljava/util/List;)V", "GetAsyncStartReading___SBSLjava_util_List_Ljava_util_List_Ljava_util_List_Handler")]
		public virtual unsafe void AsyncStartReading__ (short metadataflag, sbyte option, short serchflag, global::System.Collections.Generic.IList<global::Java.Lang.Byte> accpwd, global::System.Collections.Generic.IList<global::Java.Lang.Byte> filterdaata, global::System.Collections.Generic.IList<global::Java.Lang.Byte> emddata)
		{
			const string __id = "AsyncStartReading__.(SBSLjava/util/List;Ljava/util/List;Ljava/util/List;)V";
			// Each IList becomes a local Java list handle: a JavaList that already wraps a Java
			// list passes that list, any other IList is copied, and null becomes a Java null. With
			// a copy, changes Java makes are not seen in the managed list.
			IntPtr native_accpwd = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.ToLocalJniHandle (accpwd);
			IntPtr native_filterdaata = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.ToLocalJniHandle (filterdaata);
			IntPtr native_emddata = global::Android.Runtime.JavaList<global::Java.Lang.Byte>.ToLocalJniHandle (emddata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (metadataflag);
				__args [1] = new JniArgumentValue (option);
				__args [2] = new JniArgumentValue (serchflag);
				__args [3] = new JniArgumentValue (native_accpwd);
				__args [4] = new JniArgumentValue (native_filterdaata);
				__args [5] = new JniArgumentValue (native_emddata);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// All three local references are released even when the Java call throws;
				// GC.KeepAlive then keeps the managed lists reachable until after the call.
				JNIEnv.DeleteLocalRef (native_accpwd);
				JNIEnv.DeleteLocalRef (native_filterdaata);
				JNIEnv.DeleteLocalRef (native_emddata);
				GC.KeepAlive (accpwd);
				GC.KeepAlive (filterdaata);
				GC.KeepAlive (emddata);
			}
		}

		static Delegate cb_AsyncStopReading___Z;
#pragma warning disable 0169
		static Delegate GetAsyncStopReading___ZHandler ()
		{
			if (cb_AsyncStopReading___Z == null)
				cb_AsyncStopReading___Z = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, bool>) n_AsyncStopReading___Z);
			return cb_AsyncStopReading___Z;
		}

		/// <summary>
		/// The Java boolean arrives as bool and is passed unchanged to the virtual method, so an
		/// override sees the caller's flag.
		/// </summary>
		static void n_AsyncStopReading___Z (IntPtr jnienv, IntPtr native__this, bool isthreadrev)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.AsyncStopReading__ (isthreadrev);
		}
#pragma warning restore 0169

		/// <summary>
		/// Forwards the flag to the Java AsyncStopReading__ as a JNI boolean (Z). This layer keeps
		/// no state linking it to AsyncStartReading__, so call order is left to the Java side.
		/// </summary>
		[Register ("AsyncStopReading__", "(Z)V", "GetAsyncStopReading___ZHandler")]
		public virtual unsafe void AsyncStopReading__ (bool isthreadrev)
		{
			const string __id = "AsyncStopReading__.(Z)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isthreadrev);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		static Delegate cb_Build_CustomCmds_IarrayLjava_lang_Byte_;
#pragma warning disable 0169
		static Delegate GetBuild_CustomCmds_IarrayLjava_lang_Byte_Handler ()
		{
			if (cb_Build_CustomCmds_IarrayLjava_lang_Byte_ == null)
				cb_Build_CustomCmds_IarrayLjava_lang_Byte_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_Build_CustomCmds_IarrayLjava_lang_Byte_);
			return cb_Build_CustomCmds_IarrayLjava_lang_Byte_;
		}

		/// <summary>
		/// The override receives a managed copy of the Java array. After it returns, its result
		/// becomes a new Java primitive byte array, and the copy is written back into native_data,
		/// so changes the override made to data reach the Java caller. A null data array skips the
		/// copy-back.
		/// </summary>
		static IntPtr n_Build_CustomCmds_IarrayLjava_lang_Byte_ (IntPtr jnienv, IntPtr native__this, int Rcc, IntPtr native_data)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Byte[] data = (global::Java.Lang.Byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Byte));
			IntPtr __ret = JNIEnv.NewArray (__this.Build_CustomCmds (Rcc, data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Signature (I[Ljava/lang/Byte;)[B: an int, an array of boxed Byte objects, and a
		/// primitive byte[] result; data is copied into a new Java array for the call.
		/// </summary>
		[Register ("Build_CustomCmds", "(I[Ljava/lang/Byte;)[B", "GetBuild_CustomCmds_IarrayLjava_lang_Byte_Handler")]
		public virtual unsafe byte[] Build_CustomCmds (int Rcc, global::Java.Lang.Byte[] data)
		{
			const string __id = "Build_CustomCmds.(I[Ljava/lang/Byte;)[B";
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (Rcc);
				__args [1] = new JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef lets GetArray free the returned local reference after copying
				// its contents into a managed byte[].
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The Java array is copied back after the call, so if Java set data[0] to 7, the
				// caller's data[0] reads 7 afterwards. With null data there is nothing to copy
				// back or delete.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		static Delegate cb_Build_CustomSubCmds_IarrayLjava_lang_Byte_;
#pragma warning disable 0169
		static Delegate GetBuild_CustomSubCmds_IarrayLjava_lang_Byte_Handler ()
		{
			if (cb_Build_CustomSubCmds_IarrayLjava_lang_Byte_ == null)
				cb_Build_CustomSubCmds_IarrayLjava_lang_Byte_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int, IntPtr, IntPtr>) n_Build_CustomSubCmds_IarrayLjava_lang_Byte_);
			return cb_Build_CustomSubCmds_IarrayLjava_lang_Byte_;
		}

		/// <summary>
		/// Same flow as n_Build_CustomCmds, except the result is an array of boxed Byte objects, so
		/// NewArray builds a Java Byte[] instead of a primitive byte[].
		/// </summary>
		static IntPtr n_Build_CustomSubCmds_IarrayLjava_lang_Byte_ (IntPtr jnienv, IntPtr native__this, int Rcc, IntPtr native_data)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Java.Lang.Byte[] data = (global::Java.Lang.Byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (global::Java.Lang.Byte));
			IntPtr __ret = JNIEnv.NewArray (__this.Build_CustomSubCmds (Rcc, data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Differs from Build_CustomCmds only in its return type, [Ljava/lang/Byte; instead of [B.
		/// Its elements may be null Byte objects, which a byte[] could not hold.
		/// </summary>
		[Register ("Build_CustomSubCmds", "(I[Ljava/lang/Byte;)[Ljava/lang/Byte;", "GetBuild_CustomSubCmds_IarrayLjava_lang_Byte_Handler")]
		public virtual unsafe global::Java.Lang.Byte[] Build_CustomSubCmds (int Rcc, global::Java.Lang.Byte[] data)
		{
			const string __id = "Build_CustomSubCmds.(I[Ljava/lang/Byte;)[Ljava/lang/Byte;";
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (Rcc);
				__args [1] = new JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (global::Java.Lang.Byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Static Java method whose Register attribute names no handler, so it has no callback and
		/// cannot be overridden; it runs through StaticMethods without an instance. The non-generic
		/// IList is turned into a local Java list that the finally releases.
		/// </summary>
		[Register ("CollectionTobyteArray", "(Ljava/util/List;)[B", "")]
		public static unsafe byte[] CollectionTobyteArray (global::System.Collections.IList list)
		{
			const string __id = "CollectionTobyteArray.(Ljava/util/List;)[B";
			IntPtr native_list = global::Android.Runtime.JavaList.ToLocalJniHandle (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_list);
				GC.KeepAlive (list);
			}
		}

		static Delegate cb_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_;
#pragma warning disable 0169
		static Delegate GetFirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_Handler ()
		{
			if (cb_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_ == null)
				cb_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr>) n_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_);
			return cb_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_;
		}

		/// <summary>
		/// The Java String is copied into a managed string and the event object is wrapped without
		/// taking its reference; both go to the virtual method so an override receives them.
		/// </summary>
		static void n_FirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename, IntPtr native_eobject)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string filename = global::Android.Runtime.JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.EventSourceObject eobject = global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (native_eobject, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad_5104 (filename, eobject);
		}
#pragma warning restore 0169

		/// <summary>
		/// filename becomes a new Java String local reference, deleted in the finally. eobject is
		/// passed by its existing handle, or as a Java null when null, and is kept alive until the
		/// call returns.
		/// </summary>
		[Register ("FirmwareLoad_5104", "(Ljava/lang/String;Lcom/garveza/EventSourceObject;)V", "GetFirmwareLoad_5104_Ljava_lang_String_Lcom_garveza_EventSourceObject_Handler")]
		public virtual unsafe void FirmwareLoad_5104 (string filename, global::Com.Garveza.EventSourceObject eobject)
		{
			const string __id = "FirmwareLoad_5104.(Ljava/lang/String;Lcom/garveza/EventSourceObject;)V";
			IntPtr native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_filename);
				__args [1] = new JniArgumentValue ((object) eobject == null ? IntPtr.Zero : ((global::Java.Lang.Object) eobject).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
				GC.KeepAlive (eobject);
			}
		}

		static Delegate cb_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
#pragma warning disable 0169
		static Delegate GetFirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler ()
		{
			if (cb_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ == null)
				cb_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_);
			return cb_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_;
		}

		/// <summary>
		/// Converts the four incoming references into managed values, each wrapped without taking
		/// ownership of the JNI reference, then dispatches through the virtual method.
		/// </summary>
		static void n_FirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_ (IntPtr jnienv, IntPtr native__this, IntPtr native_filename, IntPtr native_eobject, IntPtr native_mtp, IntPtr native_listener)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string filename = global::Android.Runtime.JNIEnv.GetString (native_filename, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.EventSourceObject eobject = global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (native_eobject, JniHandleOwnership.DoNotTransfer);
			global::Com.Garveza.HardWareDetector.Module_Type mtp = global::Java.Lang.Object.GetObject<global::Com.Garveza.HardWareDetector.Module_Type> (native_mtp, JniHandleOwnership.DoNotTransfer);
			global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener = global::Java.Lang.Object.GetObject<global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener> (native_listener, JniHandleOwnership.DoNotTransfer);
			__this.FirmwareLoad_slrmodule (filename, eobject, mtp, listener);
		}
#pragma warning restore 0169

		/// <summary>
		/// In the JNI signature the $ in HardWareDetector$Module_Type marks a nested Java class,
		/// exposed here as HardWareDetector.Module_Type. Only filename needs a new local reference;
		/// the other three are passed by their existing handles and kept alive in the finally.
		/// </summary>
		[Register ("FirmwareLoad_slrmodule", "(Ljava/lang/String;Lcom/garveza/EventSourceObject;Lcom/garveza/HardWareDetector$Module_Type;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad_slrmodule_Ljava_lang_String_Lcom_garveza_EventSourceObject_Lcom_garveza_HardWareDetector_Module_Type_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		public virtual unsafe void FirmwareLoad_slrmodule (string filename, global::Com.Garveza.EventSourceObject eobject, global::Com.Garveza.HardWareDetector.Module_Type mtp, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener listener)
		{
			const string __id = "FirmwareLoad_slrmodule.(Ljava/lang/String;Lcom/garveza/EventSourceObject;Lcom/garveza/HardWareDetector$Module_Type;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V";
			IntPtr native_filename = JNIEnv.NewString (filename);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_filename);
				__args [1] = new JniArgumentValue ((object) eobject == null ? IntPtr.Zero : ((global::Java.Lang.Object) eobject).Handle);
				__args [2] = new JniArgumentValue ((object) mtp == null ? IntPtr.Zero : ((global::Java.Lang.Object) mtp).Handle);
				__args [3] = new JniArgumentValue ((object) listener == null ? IntPtr.Zero : ((global::Java.Lang.Object) listener).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_filename);
				GC.KeepAlive (eobject);
				GC.KeepAlive (mtp);
				GC.KeepAlive (listener);
			}
		}

		static Delegate cb_GetValue_arrayB;
#pragma warning disable 0169
		static Delegate GetGetValue_arrayBHandler ()
		{
			if (cb_GetValue_arrayB == null)
				cb_GetValue_arrayB = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetValue_arrayB);
			return cb_GetValue_arrayB;
		}

		/// <summary>
		/// The override's result goes back to Java as a new local reference from ToLocalJniHandle,
		/// owned by the JNI caller. The managed copy of data is written back into the Java array
		/// after the call.
		/// </summary>
		static IntPtr n_GetValue_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_data)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.GetValue (data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Protected, so only this class and its subclasses can call or override it. Returns a
		/// general Java object wrapped with TransferLocalRef, which callers must cast to the type
		/// they expect.
		/// </summary>
		[Register ("GetValue", "([B)Ljava/lang/Object;", "GetGetValue_arrayBHandler")]
		protected virtual unsafe global::Java.Lang.Object GetValue (byte[] data)
		{
			const string __id = "GetValue.([B)Ljava/lang/Object;";
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		static Delegate cb_Get_Ant_Power_Time;
#pragma warning disable 0169
		static Delegate GetGet_Ant_Power_TimeHandler ()
		{
			if (cb_Get_Ant_Power_Time == null)
				cb_Get_Ant_Power_Time = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_Get_Ant_Power_Time);
			return cb_Get_Ant_Power_Time;
		}

		static IntPtr n_Get_Ant_Power_Time (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.Get_Ant_Power_Time ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Signature ()[S: no arguments and a Java short[] result, copied into a managed short[];
		/// GetArray frees the returned local reference.
		/// </summary>
		[Register ("Get_Ant_Power_Time", "()[S", "GetGet_Ant_Power_TimeHandler")]
		public virtual unsafe short[] Get_Ant_Power_Time ()
		{
			const string __id = "Get_Ant_Power_Time.()[S";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (short[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
			}
		}

		static Delegate cb_Get_AutoApp;
#pragma warning disable 0169
		static Delegate GetGet_AutoAppHandler ()
		{
			if (cb_Get_AutoApp == null)
				cb_Get_AutoApp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Get_AutoApp);
			return cb_Get_AutoApp;
		}

		/// <summary>
		/// Forwards a Java call of Get_AutoApp to the managed virtual and returns its bool as a JNI
		/// boolean.
		/// </summary>
		static bool n_Get_AutoApp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Get_AutoApp ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Further callback caches, each starting as null. Each name joins the Java method name
		/// with its JNI parameter list, spelling arrays as array and flattening class names with
		/// underscores. For example, cb_Set_Frenqency_time_IZ is for (int, boolean), and
		/// cb_Set_Ant_Power_Time_arraySarraySarraySZ is for three short arrays, a short and a
		/// boolean.
		/// </summary>
		static Delegate cb_Get_Baudrate;
		static Delegate cb_Get_Frenqency;
		static Delegate cb_Get_Frenqency_time;
		static Delegate cb_Get_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_;
		static Delegate cb_Get_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_;
		static Delegate cb_Get_Region;
		static Delegate cb_OptoWelverex_Comm_Lcom_thingmagic_SLWelverexReader_DataCmdReturn_inf_arrayB;
		static Delegate cb_ParamGet_Lcom_thingmagic_SLWelverexReader_ADDRESS_;
		static Delegate cb_ParamGet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_;
		static Delegate cb_ParamSet_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_;
		static Delegate cb_ParamSet_oncemore_Lcom_thingmagic_SLWelverexReader_ADDRESS_Ljava_lang_String_;
		static Delegate cb_ReadyToUpdate;
		static Delegate cb_ResetSettings_Z;
		static Delegate cb_SetOnceMoreInterval_II;
		/// <summary>
		/// Parameters are an int array, a boolean and HardWareDetector$Module_Type; the $ of the
		/// nested class name becomes an underscore here.
		/// </summary>
		static Delegate cb_Set_Ant_Port_arrayIZLcom_garveza_HardWareDetector_Module_Type_;
		static Delegate cb_Set_Ant_Power_Time_arraySarraySarraySZ;
		static Delegate cb_Set_AutoApp_Z;
		static Delegate cb_Set_Baudrate_I;
		static Delegate cb_Set_Frenqency_arrayIZ;
		static Delegate cb_Set_Frenqency_time_IZ;
		static Delegate cb_Set_ProtocolConfig_Lcom_thingmagic_SLWelverexReader_Param_Protocol_IZ;
		static Delegate cb_Set_ReaderConfig_Lcom_thingmagic_SLWelverexReader_Param_ReaderConf_IZ;
		static Delegate cb_Set_Region_Lcom_garveza_Region_RegionE_Z;
		/// <summary>
		/// No suffix after the method name means the Java method takes no parameters.
		/// </summary>
		static Delegate cb_Set_default;
	}
}
