/*
 * Lets C# code drive Java objects of the abstract class com/garveza/Reader. When the runtime holds
 * a Java Reader whose concrete type has no managed counterpart, it wraps that instance in
 * ReaderInvoker, and each abstract member is overridden here to forward the call across JNI. Every
 * override follows the same path: it packs its arguments into a stack array of JniArgumentValue,
 * looks up the Java method through the shared static _members by a "name.signature" key, and
 * invokes it virtually on the wrapped instance. It then turns any returned reference into a
 * managed object or array. Temporary string and array references are released in finally blocks,
 * arrays are copied back after the call, and GC.KeepAlive holds argument wrappers until the call
 * returns.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;
using Com.Honeywell.Rfidservice;
using Com.Communication.Inf;

namespace Com.Garveza {
	/// <summary>
	/// DoNotGenerateAcw=true means no Java-side class is produced for this type. It only wraps
	/// instances that already exist in Java under the name com/garveza/Reader.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/garveza/Reader", DoNotGenerateAcw=true)]
	internal class ReaderInvoker : Reader {

		/// <summary>
		/// Wraps an existing Java reference. transfer tells the base class whether to take over a
		/// local reference, duplicate it, or leave it alone, so the caller must pass the value that
		/// matches how handle was obtained.
		/// </summary>
		public ReaderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}


		/// <summary>
		/// Shared by all instances and all calls. It resolves Java method IDs on first use of each
		/// __id key and caches them, so later calls to the same method skip the lookup.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Reader", typeof (ReaderInvoker));

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			// Returning the shared _members is what ties every InstanceMethods call below to the
			// com/garveza/Reader class and its cached method IDs.
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override Type ThresholdType {
			// Reports ReaderInvoker itself, the type registered with _members, as the peer type
			// the base class uses when it decides how to dispatch.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='AsyncStartReading' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("AsyncStartReading__", "(I)V", "GetAsyncStartReading___IHandler")]
		protected override unsafe void AsyncStartReading__ (int p0)
		{
			// The key is the Java method name, a dot and the JNI descriptor. It must match the
			// Java method exactly, or the method lookup fails at run time. Here "(I)V" means one
			// int argument and no result.
			const string __id = "AsyncStartReading__.(I)V";
			// stackalloc keeps the argument block on the stack, so the call allocates nothing on
			// the heap. The element count must equal the parameter count in the descriptor.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			// InvokeAbstractVoidMethod dispatches virtually, so the Java subclass's implementation
			// of the abstract method runs.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='AsyncStopReading' and count(parameter)=0]"
		[Register ("AsyncStopReading__", "()V", "GetAsyncStopReading__Handler")]
		protected override unsafe void AsyncStopReading__ ()
		{
			const string __id = "AsyncStopReading__.()V";
			// Methods with no parameters pass null instead of an argument block.
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='BootApp' and count(parameter)=0]"
		[Register ("BootApp_", "()V", "GetBootApp_Handler")]
		protected override unsafe void BootApp_ ()
		{
			const string __id = "BootApp_.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='CustomCmd' and count(parameter)=3 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='com.garveza.Custom.CustomCmdType'] and parameter[3][@type='com.garveza.Custom.CustomPara']]"
		[Register ("CustomCmd__", "(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;", "GetCustomCmd___Lcom_garveza_TagFilter_Lcom_garveza_Custom_CustomCmdType_Lcom_garveza_Custom_CustomPara_Handler")]
		protected override unsafe global::Com.Garveza.Custom.CustomResult CustomCmd__ (global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Custom.CustomCmdType p1, global::Com.Garveza.Custom.CustomPara p2)
		{
			// The descriptor's "$" marks Custom.CustomCmdType, Custom.CustomPara and
			// Custom.CustomResult as nested Java classes inside Custom.
			const string __id = "CustomCmd__.(Lcom/garveza/TagFilter;Lcom/garveza/Custom$CustomCmdType;Lcom/garveza/Custom$CustomPara;)Lcom/garveza/Custom$CustomResult;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null C# argument becomes IntPtr.Zero, which Java receives as null. ITagFilter
				// is an interface, so it is reached through IJavaObject to get its handle.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				// CustomCmdType and CustomPara are passed by their raw handle. The cast to
				// Java.Lang.Object throws InvalidCastException before any JNI call if the value
				// does not derive from it.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which takes
				// ownership of it, so no DeleteLocalRef is needed for __rm.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.Custom.CustomResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Without these calls, p0 to p2 could become unreachable once their handles are
				// read. Their finalizers could then release the Java objects while Java is still
				// using them. KeepAlive in finally holds them until the call has returned or
				// thrown.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='DisConnect' and count(parameter)=0]"
		[Register ("DisConnect", "()V", "GetDisConnectHandler")]
		public override unsafe void DisConnect ()
		{
			const string __id = "DisConnect.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='EndTagEvent' and count(parameter)=0]"
		[Register ("EndTagEvent__", "()Z", "GetEndTagEvent__Handler")]
		protected override unsafe bool EndTagEvent__ ()
		{
			const string __id = "EndTagEvent__.()Z";
			// "()Z" returns a Java boolean, which InvokeAbstractBooleanMethod hands back directly
			// as a C# bool.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='Eobject' and count(parameter)=0]"
		[Register ("Eobject", "()Lcom/garveza/EventSourceObject;", "GetEobjectHandler")]
		public override unsafe global::Com.Garveza.EventSourceObject Eobject ()
		{
			const string __id = "Eobject.()Lcom/garveza/EventSourceObject;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetObject reuses or creates a managed wrapper of type EventSourceObject for the
			// returned handle and takes over its local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.EventSourceObject> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='FirmwareLoad' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.honeywell.rfidservice.RfidFirmwareUpdateListener']]"
		[Register ("FirmwareLoad__", "(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V", "GetFirmwareLoad___Ljava_lang_String_Lcom_honeywell_rfidservice_RfidFirmwareUpdateListener_Handler")]
		protected override unsafe void FirmwareLoad__ (string p0, global::Com.Honeywell.Rfidservice.IRfidFirmwareUpdateListener p1)
		{
			const string __id = "FirmwareLoad__.(Ljava/lang/String;Lcom/honeywell/rfidservice/RfidFirmwareUpdateListener;)V";
			// Creates a Java string copy of p0 as a local reference, which must be released after
			// the call.
			var native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				// The listener interface is cast to Java.Lang.Object rather than IJavaObject. An
				// implementation must therefore derive from Java.Lang.Object, or this line throws
				// InvalidCastException.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Releasing the string's local reference in finally keeps repeated calls from
				// filling the thread's local reference table, even when the Java call throws.
				JNIEnv.DeleteLocalRef (native_p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='GPIGet' and count(parameter)=0]"
		[Register ("GPIGet__", "()[Lcom/garveza/GPioPin;", "GetGPIGet__Handler")]
		protected override unsafe global::Com.Garveza.GPioPin[] GPIGet__ ()
		{
			const string __id = "GPIGet__.()[Lcom/garveza/GPioPin;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// GetArray converts the returned Java array into a new managed GPioPin[] and takes
			// over the array's local reference.
			return (global::Com.Garveza.GPioPin[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='GPOSet' and count(parameter)=1 and parameter[1][@type='com.garveza.GPioPin[]']]"
		[Register ("GPOSet__", "([Lcom/garveza/GPioPin;)V", "GetGPOSet___arrayLcom_garveza_GPioPin_Handler")]
		protected override unsafe void GPOSet__ (global::Com.Garveza.GPioPin[] p0)
		{
			const string __id = "GPOSet__.([Lcom/garveza/GPioPin;)V";
			// NewArray creates a Java array holding p0's elements, so Java sees a separate array
			// rather than the managed one.
			var native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// After the call, any changes Java made to the array's elements are copied back
				// into p0, so the caller sees them in place. Both the copy and the release are
				// skipped when p0 is null.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='InitMrdr' and count(parameter)=2 and parameter[1][@type='com.garveza.ReaderType.ReaderTypeE'] and parameter[2][@type='com.communication.inf.Communication']]"
		[Register ("InitMrdr", "(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V", "GetInitMrdr_Lcom_garveza_ReaderType_ReaderTypeE_Lcom_communication_inf_Communication_Handler")]
		protected override unsafe void InitMrdr (global::Com.Garveza.ReaderType.ReaderTypeE p0, global::Com.Communication.Inf.ICommunication p1)
		{
			const string __id = "InitMrdr.(Lcom/garveza/ReaderType$ReaderTypeE;Lcom/communication/inf/Communication;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// ReaderTypeE is bound as a class, so the enum constant is passed by its handle.
				// p1 must also derive from Java.Lang.Object for its cast to succeed.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='InitTag' and count(parameter)=2 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='com.garveza.TagData']]"
		[Register ("InitTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V", "GetInitTag___Lcom_garveza_TagFilter_Lcom_garveza_TagData_Handler")]
		protected override unsafe void InitTag__ (global::Com.Garveza.ITagFilter p0, global::Com.Garveza.TagData p1)
		{
			const string __id = "InitTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The tag filter is reached through IJavaObject because ITagFilter is an
				// interface. TagData is a class, so it is cast to Java.Lang.Object.
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='KillTag' and count(parameter)=2 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='int']]"
		[Register ("KillTag__", "(Lcom/garveza/TagFilter;I)V", "GetKillTag___Lcom_garveza_TagFilter_IHandler")]
		protected override unsafe void KillTag__ (global::Com.Garveza.ITagFilter p0, int p1)
		{
			const string __id = "KillTag__.(Lcom/garveza/TagFilter;I)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				// Primitive int arguments are passed by value and need no cleanup or KeepAlive.
				__args [1] = new JniArgumentValue (p1);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='LockTag' and count(parameter)=2 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='com.garveza.TagLockAction']]"
		[Register ("LockTag__", "(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V", "GetLockTag___Lcom_garveza_TagFilter_Lcom_garveza_TagLockAction_Handler")]
		protected override unsafe void LockTag__ (global::Com.Garveza.ITagFilter p0, global::Com.Garveza.TagLockAction p1)
		{
			const string __id = "LockTag__.(Lcom/garveza/TagFilter;Lcom/garveza/TagLockAction;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				// TagLockAction is bound as a class and passed by its handle. A null p1 reaches
				// Java as null.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='ReadTagMemBytes' and count(parameter)=4 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='E'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("ReadTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B", "GetReadTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IIHandler")]
		[global::Java.Interop.JavaTypeParametersAttribute (new string [] { "T extends java.lang.Enum<T>" })]
		protected override unsafe byte[] ReadTagMemBytes__ (global::Com.Garveza.ITagFilter p0, global::Java.Lang.Object p1, int p2, int p3)
		{
			// The Java method is generic in its enum type, and its descriptor uses the erased type
			// java.lang.Enum. p1 is therefore typed as Java.Lang.Object and should wrap a Java
			// enum constant.
			const string __id = "ReadTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;II)[B";
			// ToLocalJniHandle makes a new local reference to p1's Java object, and the finally
			// block deletes it. The wrapper's own handle is not released here.
			var native_p1 = JNIEnv.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// "[B" returns a Java byte array, which is copied into a new managed byte[], and
				// its local reference is taken over.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='ReadTagMemWords' and count(parameter)=4 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='com.garveza.Gen2.MemBankE'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
		[Register ("ReadTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S", "GetReadTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IIHandler")]
		protected override unsafe short[] ReadTagMemWords__ (global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Gen2.MemBankE p1, int p2, int p3)
		{
			const string __id = "ReadTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;II)[S";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				// Unlike the generic byte variant, the memory bank here has a concrete bound type,
				// Gen2.MemBankE, so its own handle is passed with no extra local reference.
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
				// "[S" is a Java short array, converted element for element into a managed
				// short[].
				return (short[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='ResetSettings' and count(parameter)=1 and parameter[1][@type='boolean']]"
		[Register ("ResetSettings__", "(Z)Z", "GetResetSettings___ZHandler")]
		protected override unsafe bool ResetSettings__ (bool p0)
		{
			const string __id = "ResetSettings__.(Z)Z";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The bool is passed as a Java boolean, "Z", and the call's boolean result is returned
			// unchanged.
			__args [0] = new JniArgumentValue (p0);
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='StartTagEvent' and count(parameter)=0]"
		[Register ("StartTagEvent__", "()Z", "GetStartTagEvent__Handler")]
		protected override unsafe bool StartTagEvent__ ()
		{
			const string __id = "StartTagEvent__.()Z";
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='WriteTagMemBytes' and count(parameter)=4 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='E'] and parameter[3][@type='int'] and parameter[4][@type='byte[]']]"
		[Register ("WriteTagMemBytes__", "(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V", "GetWriteTagMemBytes___Lcom_garveza_TagFilter_Ljava_lang_Enum_IarrayBHandler")]
		[global::Java.Interop.JavaTypeParametersAttribute (new string [] { "E extends java.lang.Enum<E>" })]
		protected override unsafe void WriteTagMemBytes__ (global::Com.Garveza.ITagFilter p0, global::Java.Lang.Object p1, int p2, byte[] p3)
		{
			const string __id = "WriteTagMemBytes__.(Lcom/garveza/TagFilter;Ljava/lang/Enum;I[B)V";
			// Both temporary references are created before the try. The enum reference is always
			// released, and the array is released only when p3 is not null.
			var native_p1 = JNIEnv.ToLocalJniHandle (p1);
			var native_p3 = JNIEnv.NewArray (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				// Copying back means any change Java makes to the byte array's contents shows up
				// in p3 after the call.
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p3);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='WriteTagMemWords' and count(parameter)=4 and parameter[1][@type='com.garveza.TagFilter'] and parameter[2][@type='com.garveza.Gen2.MemBankE'] and parameter[3][@type='int'] and parameter[4][@type='short[]']]"
		[Register ("WriteTagMemWords__", "(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V", "GetWriteTagMemWords___Lcom_garveza_TagFilter_Lcom_garveza_Gen2_MemBankE_IarraySHandler")]
		protected override unsafe void WriteTagMemWords__ (global::Com.Garveza.ITagFilter p0, global::Com.Garveza.Gen2.MemBankE p1, int p2, short[] p3)
		{
			const string __id = "WriteTagMemWords__.(Lcom/garveza/TagFilter;Lcom/garveza/Gen2$MemBankE;I[S)V";
			// The word data travels as a new Java short array. After the call, its contents are
			// copied back into p3 before the local reference is freed.
			var native_p3 = JNIEnv.NewArray (p3);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0 == null ? IntPtr.Zero : ((global::Android.Runtime.IJavaObject) p0).Handle);
				__args [1] = new JniArgumentValue (p1 == null ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (native_p3);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				if (p3 != null) {
					JNIEnv.CopyArray (native_p3, p3);
					JNIEnv.DeleteLocalRef (native_p3);
				}
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p3);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='read' and count(parameter)=1 and parameter[1][@type='long']]"
		[Register ("read__", "(J)[Lcom/garveza/TagReadData;", "GetRead___JHandler")]
		protected override unsafe global::Com.Garveza.TagReadData[] Read__ (long p0)
		{
			// The Java method is named in lowercase, "read__", while the C# override is Read__.
			// The key must use the Java spelling.
			const string __id = "read__.(J)[Lcom/garveza/TagReadData;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The long argument maps to Java's "J" type and needs no conversion or cleanup.
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			return (global::Com.Garveza.TagReadData[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.TagReadData));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='GetIP_arm7b' and count(parameter)=0]"
		[Register ("GetIP_arm7b", "()[Ljava/lang/String;", "GetGetIP_arm7bHandler")]
		public override unsafe string[] GetIP_arm7b ()
		{
			const string __id = "GetIP_arm7b.()[Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Each element of the returned Java String array becomes a managed string in a new
			// string[].
			return (string[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (string));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='GpioGet_arm7b' and count(parameter)=0]"
		[Register ("GpioGet_arm7b", "()[Lcom/garveza/GPioPin;", "GetGpioGet_arm7bHandler")]
		public override unsafe global::Com.Garveza.GPioPin[] GpioGet_arm7b ()
		{
			const string __id = "GpioGet_arm7b.()[Lcom/garveza/GPioPin;";
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
			// Same conversion as GPIGet__: the Java GPioPin array becomes a new managed array of
			// wrappers.
			return (global::Com.Garveza.GPioPin[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.GPioPin));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='GpioSet_arm7b' and count(parameter)=1 and parameter[1][@type='com.garveza.GPioPin[]']]"
		[Register ("GpioSet_arm7b", "([Lcom/garveza/GPioPin;)Z", "GetGpioSet_arm7b_arrayLcom_garveza_GPioPin_Handler")]
		public override unsafe bool GpioSet_arm7b (global::Com.Garveza.GPioPin[] p0)
		{
			const string __id = "GpioSet_arm7b.([Lcom/garveza/GPioPin;)Z";
			var native_p0 = JNIEnv.NewArray (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				// The result is returned from inside the try. The finally block still copies the
				// array back into p0 and frees its reference before the caller receives the bool.
				return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, __args);
			} finally {
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='ResetModule_arm7b' and count(parameter)=0]"
		[Register ("ResetModule_arm7b", "()V", "GetResetModule_arm7bHandler")]
		public override unsafe void ResetModule_arm7b ()
		{
			const string __id = "ResetModule_arm7b.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Reader']/method[@name='SetIP_arm7b' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
		[Register ("SetIP_arm7b", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSetIP_arm7b_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public override unsafe void SetIP_arm7b (string p0, string p1, string p2)
		{
			const string __id = "SetIP_arm7b.(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V";
			// Each of the three strings gets its own Java copy as a local reference, in argument
			// order.
			var native_p0 = JNIEnv.NewString (p0);
			var native_p1 = JNIEnv.NewString (p1);
			var native_p2 = JNIEnv.NewString (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// All three string references are freed in finally, whether the Java call returns
				// or throws.
				JNIEnv.DeleteLocalRef (native_p0);
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

	}
}
