/*
 * Exposes a Java class and its nested types to C# through JNI: each wrapper holds a handle to a
 * Java object, and every constructor, method, field and enum constant forwards to Java by a member
 * ID cached under a name-and-signature key such as "GetSendCmd.(B[B)[B". Array arguments are
 * copied into fresh Java local references before a call and copied back into the caller's managed
 * array afterwards, so changes Java makes show through. Those references, and the Java strings and
 * lists made for a call, are released in finally blocks. Results come back by taking over the
 * returned local reference and turning it into a managed array, a Java-backed list or a managed
 * wrapper. Virtual members also carry a static connector, a Get...Handler plus an n_ callback, so
 * Java calls can reach a managed subclass's override. Every public constructor of the nested data
 * classes takes the enclosing instance first, and the three enum types are reached only through
 * their static fields, valueOf and values.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;
using System.Collections.Generic;

namespace Com.Garveza
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']"
	[global::Android.Runtime.Register("com/garveza/R2000_calibration", DoNotGenerateAcw=true)]
	public class R2000_calibration : global::Java.Lang.Object
	{
		/// <summary>
		/// Handle of the Java class com/garveza/R2000_calibration, resolved through the shared
		/// peer-member table so every wrapper for this type uses the same class reference.
		/// </summary>
		new internal static IntPtr class_ref {
			get {
				// The class handle is owned by _members, not by the caller; code that reads
				// class_ref may use it in JNI calls but must not delete it, or every later lookup
				// on this type would go through a dead handle.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// One table per Java type, built when this class's static fields initialize. It caches JNI
		/// method and field IDs under keys of the form name.signature, so a key such as
		/// "bytesToint.([B)I" is resolved once and reused by every later call. Each nested class
		/// below keeps its own table, because member IDs belong to a single Java class and cannot
		/// be shared.
		/// </summary>
		static readonly JniPeerMembers _members =
			new XAPeerMembers ("com/garveza/R2000_calibration", typeof (R2000_calibration));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returning this class's own table makes base-class calls resolve members against
			// com/garveza/R2000_calibration rather than java.lang.Object.
			get { return _members; }
		}

		/// <summary>
		/// Reports the same class handle as class_ref to the Java.Lang.Object base, so members
		/// resolved through the base and through _members agree on which Java class this wrapper
		/// stands for.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// Returns the type the table was built with, not GetType(): for an instance of a
			// managed subclass this still names R2000_calibration.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, for instance when a returned reference is
		/// turned into a managed object. It never creates a Java object; transfer tells the base
		/// whether to take over the given reference (TransferLocalRef) or leave it with its owner
		/// (DoNotTransfer).
		/// </summary>
		protected R2000_calibration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/constructor[@name='R2000_calibration' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe R2000_calibration ()
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle at zero unless this object is being built because Java
			// itself created the matching Java object; in that case it is already bound, and
			// creating a second Java instance would replace the binding that already exists.
			if (Handle != IntPtr.Zero)
				return;

			JniObjectReference o;
			// GetType() is passed so that a managed subclass gets a Java object of its own Java
			// type rather than a plain one of this class. For such a subclass the object is only
			// allocated here and its Java constructor runs later in FinishCreateInstance, once
			// SetHandle has bound this wrapper, so Java code running during construction can
			// already reach the managed object.
			o = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the fresh local reference to this wrapper, which keeps a
			// longer-lived reference in its place and frees the local one; o must not be used
			// after this call.
			SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
			// Must follow SetHandle. It receives the same signature and argument pointer as
			// StartCreateInstance, so whichever of the two actually runs the Java constructor sees
			// identical arguments.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the delegate that Java calls go through when a managed subclass overrides
		/// GetSendCmd(sbyte, byte[]). It stays null until the runtime asks for it through the
		/// handler named in the Register attribute below, which it does when it registers such a
		/// subclass with Java.
		/// </summary>
		static Delegate? cb_GetSendCmd_BarrayB;
#pragma warning disable 0169
		static Delegate GetGetSendCmd_BarrayBHandler ()
		{
			// Built at most once in normal use; the check and the assignment are not locked, so
			// two threads arriving together may each build a delegate, and the later assignment
			// replaces an equivalent one wrapping the same static method.
			if (cb_GetSendCmd_BarrayB is null)
				cb_GetSendCmd_BarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPBL_L) n_GetSendCmd_BarrayB);
			return cb_GetSendCmd_BarrayB;
		}

		/// <summary>
		/// Target of Java calls on an overriding subclass. The Java byte arrives as sbyte with its
		/// sign kept, the Java array is copied into a new managed array, the managed override runs,
		/// and its result is copied into a new Java array whose local reference is handed back to
		/// Java as the return value.
		/// </summary>
		static IntPtr n_GetSendCmd_BarrayB (IntPtr jnienv, IntPtr native__this, sbyte cmd, IntPtr native_data)
		{
			// DoNotTransfer: the incoming this reference belongs to the JNI call frame, so the
			// looked-up wrapper must neither keep nor delete it.
			global::Com.Garveza.R2000_calibration __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// data may be null when Java passed a null array; it is handed to the override as is,
			// and the copy-back below is skipped for it.
			byte[] data = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.GetSendCmd (cmd, data));
			// Copies the managed array back into the caller's Java array after the override
			// returns, so in-place edits are seen by Java: an override that sets data[0] = 0x7E
			// leaves the Java array's first element at 0x7E.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='GetSendCmd' and count(parameter)=2 and parameter[1][@type='byte'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("GetSendCmd", "(B[B)[B", "GetGetSendCmd_BarrayBHandler")]
		public virtual unsafe byte[] GetSendCmd (sbyte cmd, byte[] data)
		{
			// Copies all of data into a new Java byte[] local reference; a 16-byte array costs 16
			// bytes copied in here and another 16 copied back in the finally block.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				// Slots follow the signature "(B[B)[B": slot 0 the Java byte, slot 1 the array
				// reference. Java bytes are signed, so a command value of 0xA0 (160) must be
				// passed as (sbyte)-96.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (cmd);
				__args [1] = new JniArgumentValue (native_data);
				// Virtual call through the name.signature key. The table picks between a virtual
				// and a non-virtual JNI call based on this object's type, so that a managed
				// subclass's base.GetSendCmd call can reach the Java implementation instead of
				// looping back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GetSendCmd.(B[B)[B", this, __args);
				// GetArray copies the Java result into a new managed byte[] and, with
				// TransferLocalRef, releases the returned local reference, so the array the caller
				// keeps holds no JNI reference.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Runs whether the call returned or threw. The copy-back comes before
				// DeleteLocalRef because it reads from that reference; together they bring any
				// change the Java method made to the array back into data.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps data reachable until the call and the copy-back have finished.
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Separate delegate cache for the overload that takes an R2000cmd constant instead of a
		/// raw byte; the two overloads have different JNI signatures, so each needs its own handler
		/// and callback.
		/// </summary>
		static Delegate? cb_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB;
#pragma warning disable 0169
		static Delegate GetGetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayBHandler ()
		{
			if (cb_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB is null)
				cb_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB);
			return cb_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB;
		}

		/// <summary>
		/// Same route as the byte overload, plus one step: the enum argument arrives as an object
		/// reference and is mapped to its managed R2000cmd wrapper before the override is called.
		/// </summary>
		static IntPtr n_GetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_cmdot, IntPtr native_data)
		{
			global::Com.Garveza.R2000_calibration __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the enum reference with the JNI frame; a null reference from
			// Java gives a null cmdot, which the override receives unchanged.
			global::Com.Garveza.R2000_calibration.R2000cmd? cmdot = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (native_cmdot, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]?) global::Android.Runtime.JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			IntPtr __ret = JNIEnv.NewArray (__this.GetSendCmd (cmdot, data));
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
			return __ret;
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='GetSendCmd' and count(parameter)=2 and parameter[1][@type='R2000_calibration.R2000cmd'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("GetSendCmd", "(Lcom/garveza/R2000_calibration$R2000cmd;[B)[B", "GetGetSendCmd_Lcom_garveza_R2000_calibration_R2000cmd_arrayBHandler")]
		public virtual unsafe byte[] GetSendCmd (global::Com.Garveza.R2000_calibration.R2000cmd? cmdot, byte[] data)
		{
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null cmdot is sent as a null Java reference rather than being rejected here;
				// the Java method decides what a null command means.
				__args [0] = new JniArgumentValue ((cmdot == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cmdot).Handle);
				__args [1] = new JniArgumentValue (native_data);
				// The enum's descriptor uses its binary name, with $ between the outer and the
				// nested class, exactly as it appears in the Register attribute above.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("GetSendCmd.(Lcom/garveza/R2000_calibration$R2000cmd;[B)[B", this, __args);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps the enum wrapper, and with it the Java reference in slot 0, valid until
				// the call and the copy-back are done.
				GC.KeepAlive (cmdot);
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='ListBtobytes' and count(parameter)=1 and parameter[1][@type='java.util.List&lt;java.lang.Byte&gt;']]"
		[global::Android.Runtime.Register ("ListBtobytes", "(Ljava/util/List;)[B", "")]
		public static unsafe byte[] ListBtobytes (global::System.Collections.Generic.IList<global::Java.Lang.Byte?> lb)
		{
			// Produces a Java list reference carrying lb's boxed bytes for the call. Unlike the
			// array parameters, no copy-back step follows, so lb is not refreshed from anything
			// Java does to that list.
			IntPtr native_lb = global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.ToLocalJniHandle (lb);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_lb);
				// Static call: there is no instance, no threshold check and no connector, so a
				// managed subclass cannot replace this method.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("ListBtobytes.(Ljava/util/List;)[B", __args);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// The list reference exists only for this call and is released here whether or not
				// the call threw.
				JNIEnv.DeleteLocalRef (native_lb);
				GC.KeepAlive (lb);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='bytesToint' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("bytesToint", "([B)I", "")]
		public static unsafe int BytesToint (byte[] data)
		{
			// The array is copied to Java and back even though only an int is returned, so if the
			// Java method changes the bytes, data changes too.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				// The int comes back by value; no reference is created for the result, so only the
				// argument needs cleaning up.
				var __rm = _members.StaticMethods.InvokeInt32Method ("bytesToint.([B)I", __args);
				return __rm;
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='bytesToint' and count(parameter)=2 and parameter[1][@type='byte[]'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("bytesToint", "([BI)I", "")]
		public static unsafe int BytesToint (byte[] data, int st)
		{
			// st goes to Java unchanged next to the whole array: a 10-byte array with st = 6 still
			// copies all 10 bytes in and out, and any check of st against the length is left to
			// the Java method.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_data);
				__args [1] = new JniArgumentValue (st);
				var __rm = _members.StaticMethods.InvokeInt32Method ("bytesToint.([BI)I", __args);
				return __rm;
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='bytesTolistbytes' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("bytesTolistbytes", "([B)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Java.Lang.Byte?>? BytesTolistbytes (byte[] data)
		{
			// The argument follows the usual copy-in and copy-back path; the result is a Java
			// list, not an array.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("bytesTolistbytes.([B)Ljava/util/List;", __args);
				// FromJniHandle takes over the returned local reference and gives back an IList
				// backed by the Java list, so reads and writes on it go through JNI; the nullable
				// return type means callers should check for null.
				return global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='bytesToshort' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("bytesToshort", "([B)S", "")]
		public static unsafe short BytesToshort (byte[] data)
		{
			// A Java short is a signed 16-bit value: a result whose bits are 0x8001 arrives as
			// -32767, and (ushort) or & 0xFFFF turns it back into 32769.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeInt16Method ("bytesToshort.([B)S", __args);
				return __rm;
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='calcCrc' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[global::Android.Runtime.Register ("calcCrc", "([BII)[B", "")]
		public static unsafe byte[] CalcCrc (byte[] message, int offset, int length)
		{
			// offset and length are passed as given while the whole message is copied: a 100-byte
			// message with offset 2 and length 10 still moves 100 bytes in each direction, and the
			// bounds are the Java method's concern.
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_message);
				__args [1] = new JniArgumentValue (offset);
				__args [2] = new JniArgumentValue (length);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("calcCrc.([BII)[B", __args);
				// The result is a separate Java array copied into managed memory; the message
				// array is then refreshed from Java in the finally block.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				GC.KeepAlive (message);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='calcCrc_short' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("calcCrc_short", "([B)S", "")]
		public static unsafe short CalcCrc_short (byte[] message)
		{
			// Same copy-in and copy-back as CalcCrc, but the result is a signed Java short
			// returned by value, so there is no result reference to release.
			IntPtr native_message = JNIEnv.NewArray (message);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_message);
				var __rm = _members.StaticMethods.InvokeInt16Method ("calcCrc_short.([B)S", __args);
				return __rm;
			} finally {
				if (message != null) {
					JNIEnv.CopyArray (native_message, message);
					JNIEnv.DeleteLocalRef (native_message);
				}
				GC.KeepAlive (message);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='intTobytes' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("intTobytes", "(I)[B", "")]
		public static unsafe byte[]? IntTobytes (int data)
		{
			// Only a primitive argument, so no argument reference is created and no try/finally is
			// needed; the one JNI reference, the returned array, is taken over by GetArray.
			const string __id = "intTobytes.(I)[B";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (data);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// The return type admits null, so callers should check the result before indexing it.
			return (byte[]?)JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='intTolistbytes' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("intTolistbytes", "(I)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Java.Lang.Byte?>? IntTolistbytes (int data)
		{
			// Same primitive-in pattern as IntTobytes, but the result is left as a Java-backed
			// list rather than copied into an array.
			const string __id = "intTolistbytes.(I)Ljava/util/List;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (data);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='intsTolistints' and count(parameter)=1 and parameter[1][@type='int[]']]"
		[global::Android.Runtime.Register ("intsTolistints", "([I)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer?>? IntsTolistints (int[] data)
		{
			// int[] is copied into a Java int[] (descriptor [I) and back; the elements of the
			// resulting list come back boxed as Java.Lang.Integer.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_data);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("intsTolistints.([I)Ljava/util/List;", __args);
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='shortTobytes' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("shortTobytes", "(S)[B", "")]
		public static unsafe byte[]? ShortTobytes (short data)
		{
			// Java short is signed: to pass the bit pattern 0xFFFE (65534), which does not fit a
			// C# short, write (short)-2.
			const string __id = "shortTobytes.(S)[B";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (data);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return (byte[]?)JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration']/method[@name='shortTolistbytes' and count(parameter)=1 and parameter[1][@type='short']]"
		[global::Android.Runtime.Register ("shortTolistbytes", "(S)Ljava/util/List;", "")]
		public static unsafe global::System.Collections.Generic.IList<global::Java.Lang.Byte?>? ShortTolistbytes (short data)
		{
			const string __id = "shortTolistbytes.(S)Ljava/util/List;";
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (data);
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			// FromJniHandle owns the returned reference from here on; the list elements are boxed
			// Java.Lang.Byte values, so an element read back as -1 carries the bit pattern 0xFF.
			return global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$ENGTest_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$ENGTest_DATA", DoNotGenerateAcw=true)]
		public class ENGTest_DATA : global::Java.Lang.Object
		{
			/// <summary>
			/// Hides the outer class's class_ref: this nested type is a separate Java class with
			/// its own handle.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Keyed by the nested class's binary name with $; member IDs looked up here belong
			/// only to this class, so ToByteData here and ToByteData on the other nested types
			/// never share a cached ID.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$ENGTest_DATA", typeof (R2000_calibration.ENGTest_DATA));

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
			/// Runtime path for wrapping an existing Java ENGTest_DATA, used when one comes back
			/// from Java; it does not create one.
			/// </summary>
			protected ENGTest_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$ENGTest_DATA']/constructor[@name='R2000_calibration.ENGTest_DATA' and count(parameter)=3 and parameter[1][@type='byte'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;BII)V", "")]
			public unsafe ENGTest_DATA (global::Com.Garveza.R2000_calibration __self, sbyte scmd, int a0, int a1)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The constructor signature is built from the declaring type's JNI name because
				// the inner class's Java constructor takes the outer instance first. Example:
				// "(Lcom/garveza/R2000_calibration;BII)V".
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";BII)V";
				// The signature string is built even when this early return is taken; returning
				// here means Java created this object first and it is already bound.
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				// Slot 0 carries the enclosing instance, as the inner class's Java constructor
				// expects. A null __self is sent as a null reference rather than being rejected
				// here.
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// scmd is a signed Java byte: the value 0xC8 (200) must be given as (sbyte)-56.
				__args [1] = new JniArgumentValue (scmd);
				__args [2] = new JniArgumentValue (a0);
				__args [3] = new JniArgumentValue (a1);
				// The same argument pointer goes to both creation steps; which of the two runs the
				// Java constructor depends on whether GetType() is this class or a managed
				// subclass.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				// Keeps the enclosing wrapper, whose handle sits in slot 0, alive until both
				// creation steps have used it.
				GC.KeepAlive (__self);
			}

			/// <summary>
			/// Each nested type has its own cb_ToByteData: static fields belong to the class that
			/// declares them, so overriding ToByteData in one type leaves the other types'
			/// connectors untouched.
			/// </summary>
			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			/// <summary>
			/// Called from Java when a managed subclass overrides ToByteData; the array the
			/// override returns is copied into a new Java array whose local reference becomes the
			/// return value.
			/// </summary>
			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.ENGTest_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.ENGTest_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$ENGTest_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				// No arguments, so a null argument pointer is passed; the virtual or non-virtual
				// choice is made the same way as for the other virtual members.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A fresh managed copy on every call: editing the returned array does not change
				// the Java object.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$GrossGains_DATA", DoNotGenerateAcw=true)]
		public class GrossGains_DATA : global::Java.Lang.Object
		{
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$GrossGains_DATA", typeof (R2000_calibration.GrossGains_DATA));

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

			protected GrossGains_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']/constructor[@name='R2000_calibration.GrossGains_DATA' and count(parameter)=2 and parameter[2][@type='byte[]']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[B)V", "")]
			public unsafe GrossGains_DATA (global::Com.Garveza.R2000_calibration __self, byte[] data)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Built as the outer JNI name plus ";[B)V"; the int overload below ends in ";I)V"
				// instead, and that last descriptor is all that tells the two Java constructors
				// apart.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				// data is copied into a Java array before the constructor runs and copied back
				// after it, so if the Java constructor altered the bytes the caller's array shows
				// the change.
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Runs even if construction threw; the array reference is released whether or
					// not a handle was set.
					if (data != null) {
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']/constructor[@name='R2000_calibration.GrossGains_DATA' and count(parameter)=2 and parameter[2][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;I)V", "")]
			public unsafe GrossGains_DATA (global::Com.Garveza.R2000_calibration __self, int addr)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";I)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// addr goes over as a 32-bit Java int unchanged.
				__args [1] = new JniArgumentValue (addr);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			/// <summary>
			/// Connector cache for AddTo(int); filled once the runtime registers a managed subclass
			/// that overrides it.
			/// </summary>
			static Delegate? cb_AddTo_I;
#pragma warning disable 0169
			static Delegate GetAddTo_IHandler ()
			{
				if (cb_AddTo_I is null)
					cb_AddTo_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_AddTo_I);
				return cb_AddTo_I;
			}

			/// <summary>
			/// Void callback: the int arrives unchanged and nothing is sent back to Java, so no
			/// reference is created.
			/// </summary>
			static void n_AddTo_I (IntPtr jnienv, IntPtr native__this, int datav)
			{
				global::Com.Garveza.R2000_calibration.GrossGains_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.GrossGains_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.AddTo (datav);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']/method[@name='AddTo' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("AddTo", "(I)V", "GetAddTo_IHandler")]
			public virtual unsafe void AddTo (int datav)
			{
				const string __id = "AddTo.(I)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (datav);
				// Void virtual call with the usual subclass handling; there is no result to
				// convert or release.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}

			static Delegate? cb_LAD;
#pragma warning disable 0169
			static Delegate GetLADHandler ()
			{
				if (cb_LAD is null)
					cb_LAD = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_LAD);
				return cb_LAD;
			}

			/// <summary>
			/// Turns the override's managed list into a local reference to a Java list, which Java
			/// owns as the return value.
			/// </summary>
			static IntPtr n_LAD (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.GrossGains_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.GrossGains_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.ToLocalJniHandle (__this.LAD ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']/method[@name='LAD' and count(parameter)=0]"
			[global::Android.Runtime.Register ("LAD", "()Ljava/util/List;", "GetLADHandler")]
			public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer?>? LAD ()
			{
				const string __id = "LAD.()Ljava/util/List;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// FromJniHandle takes over the returned reference; the IList is backed by the Java
				// list, so it reflects that list at each access rather than a snapshot taken here.
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.GrossGains_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.GrossGains_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$GrossGains_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$MAC_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$MAC_DATA", DoNotGenerateAcw=true)]
		public class MAC_DATA : global::Com.Garveza.R2000_calibration.OEM_DATA
		{
			/// <summary>
			/// Hides OEM_DATA's class_ref, so asking MAC_DATA for its class gives the MAC_DATA Java
			/// class, not the base class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// MAC_DATA has its own table even though it declares no methods; AddTo, GetAddr and
			/// ToByteData are inherited from OEM_DATA and keep using OEM_DATA's table, because
			/// their bodies name that class's _members.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$MAC_DATA", typeof (R2000_calibration.MAC_DATA));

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
			/// Chains to OEM_DATA's protected constructor, which only wraps the reference; nothing
			/// is created on either level.
			/// </summary>
			protected MAC_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$MAC_DATA']/constructor[@name='R2000_calibration.MAC_DATA' and count(parameter)=2 and parameter[2][@type='byte[]']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[B)V", "")]
			public unsafe MAC_DATA (global::Com.Garveza.R2000_calibration __self, byte[] data)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// OEM_DATA's part of construction ran with a zero handle and created nothing, so
				// only this constructor creates the Java object, using MAC_DATA's own table and
				// signature, which yields a MAC_DATA Java object rather than a plain OEM_DATA.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (data != null) {
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$MAC_DATA']/constructor[@name='R2000_calibration.MAC_DATA' and count(parameter)=2 and parameter[2][@type='short']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;S)V", "")]
			public unsafe MAC_DATA (global::Com.Garveza.R2000_calibration __self, short addr)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Java short is signed: an addr of 0x9000 (36864) must be passed as (short)-28672.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";S)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (addr);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$MAC_DATA']/constructor[@name='R2000_calibration.MAC_DATA' and count(parameter)=3 and parameter[2][@type='short'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;SI)V", "")]
			public unsafe MAC_DATA (global::Com.Garveza.R2000_calibration __self, short addr, int datav)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";SI)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (addr);
				// Slot order follows "SI" in the signature: the short addr first, then the int
				// datav.
				__args [2] = new JniArgumentValue (datav);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$META_DATA", DoNotGenerateAcw=true)]
		public class META_DATA : global::Java.Lang.Object
		{
			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsAntennaID']"
			[Register ("IsAntennaID")]
			public bool IsAntennaID {
				// Reads the Java boolean field ("Z" is JNI's boolean descriptor) on every access;
				// the wrapper caches no value, so a change made on the Java side shows on the next
				// read.
				get {
					const string __id = "IsAntennaID.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				// Writes straight into the Java field; no Java method runs, so nothing on the Java
				// side is notified of the change.
				set {
					const string __id = "IsAntennaID.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsEmdData']"
			[Register ("IsEmdData")]
			public bool IsEmdData {
				// Same direct field access as IsAntennaID. The eight flags are separate Java
				// fields, so setting one leaves the others as they are.
				get {
					const string __id = "IsEmdData.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsEmdData.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsFrequency']"
			[Register ("IsFrequency")]
			public bool IsFrequency {
				get {
					const string __id = "IsFrequency.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsFrequency.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsPro']"
			[Register ("IsPro")]
			public bool IsPro {
				get {
					const string __id = "IsPro.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsPro.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsReadCnt']"
			[Register ("IsReadCnt")]
			public bool IsReadCnt {
				get {
					const string __id = "IsReadCnt.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsReadCnt.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsRFU']"
			[Register ("IsRFU")]
			public bool IsRFU {
				get {
					const string __id = "IsRFU.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsRFU.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsRSSI']"
			[Register ("IsRSSI")]
			public bool IsRSSI {
				get {
					const string __id = "IsRSSI.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsRSSI.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/field[@name='IsTimestamp']"
			[Register ("IsTimestamp")]
			public bool IsTimestamp {
				// Like the other flags, this reads and writes under the key "IsTimestamp.Z"; the
				// C# property name can change freely, but the key must keep the Java field's exact
				// name.
				get {
					const string __id = "IsTimestamp.Z";
					try {
						return _members.InstanceFields.GetBooleanValue (__id, this);
					} finally {
					}
				}
				set {
					const string __id = "IsTimestamp.Z";
					try {

							_members.InstanceFields.SetValue (__id, this, value);
					} finally {
					}
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Table for the nested META_DATA class; the field keys used by the flag properties
			/// above are resolved against it.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$META_DATA", typeof (R2000_calibration.META_DATA));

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

			protected META_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/constructor[@name='R2000_calibration.META_DATA' and count(parameter)=1]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;)V", "")]
			public unsafe META_DATA (global::Com.Garveza.R2000_calibration __self)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Outer-instance-only constructor; the signature is
				// "(Lcom/garveza/R2000_calibration;)V".
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// As in the other nested constructors, returning here means this object is already
				// bound to a Java instance.
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			/// <summary>
			/// Connector for the Java getter behind Metaflag; a managed subclass that overrides the
			/// property is reached from Java's getMetaflag calls through n_GetMetaflag.
			/// </summary>
			static Delegate? cb_getMetaflag;
#pragma warning disable 0169
			static Delegate GetGetMetaflagHandler ()
			{
				if (cb_getMetaflag is null)
					cb_getMetaflag = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_GetMetaflag);
				return cb_getMetaflag;
			}

			static short n_GetMetaflag (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.META_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.META_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Reads the property on the managed wrapper, so an override's getter runs and its
				// short goes back to Java by value.
				return __this.Metaflag;
			}
#pragma warning restore 0169

			/// <summary>
			/// The getter maps to the Java method getMetaflag, not to a field; the value is a
			/// signed short, so bit 15 set reads as negative: 0x8000 arrives as -32768.
			/// </summary>
			public virtual unsafe short Metaflag {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$META_DATA']/method[@name='getMetaflag' and count(parameter)=0]"
				[Register ("getMetaflag", "()S", "GetGetMetaflagHandler")]
				get {
					const string __id = "getMetaflag.()S";


			var __rm = _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
			return __rm;
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$OEM_DATA", DoNotGenerateAcw=true)]
		public class OEM_DATA : global::Java.Lang.Object
		{
			// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']"
			[global::Android.Runtime.Register ("com/garveza/R2000_calibration$OEM_DATA$Adpair", DoNotGenerateAcw=true)]
			public class Adpair : global::Java.Lang.Object
			{
				// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/class[@name='Adpair']/field[@name='addr']"
				[Register ("addr")]
				public short Addr {
					// Reads the Java field "addr" (descriptor S, a signed short) directly on each
					// access.
					get {
						const string __id = "addr.S";
						try {
							return _members.InstanceFields.GetInt16Value (__id, this);
						} finally {
						}
					}
					// Writes the field directly; the Adpair wrappers that GetAddr returns stand
					// for Java objects, so a write here lands in that pair's Java object.
					set {
						const string __id = "addr.S";
						try {

								_members.InstanceFields.SetValue (__id, this, value);
						} finally {
						}
					}
				}

				// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/class[@name='Adpair']/field[@name='val']"
				[Register ("val")]
				public int Val {
					// 32-bit int field "val", read fresh from Java on each access.
					get {
						const string __id = "val.I";
						try {
							return _members.InstanceFields.GetInt32Value (__id, this);
						} finally {
						}
					}
					set {
						const string __id = "val.I";
						try {

								_members.InstanceFields.SetValue (__id, this, value);
						} finally {
						}
					}
				}

				internal static new IntPtr class_ref {
					get {
						return _members.JniPeerType.PeerReference.Handle;
					}
				}

				/// <summary>
				/// Keyed by the doubly nested binary name, with a $ before each nested level.
				/// </summary>
				static readonly JniPeerMembers _members =
					new XAPeerMembers ("com/garveza/R2000_calibration$OEM_DATA$Adpair", typeof (R2000_calibration.OEM_DATA.Adpair));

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

				protected Adpair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
				{
				}

				// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/class[@name='Adpair']/constructor[@name='R2000_calibration.OEM_DATA.Adpair' and count(parameter)=1]"
				[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration$OEM_DATA;)V", "")]
				public unsafe Adpair (global::Com.Garveza.R2000_calibration.OEM_DATA __self)
					: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
				{
					// The declaring type here is OEM_DATA, so the signature becomes
					// "(Lcom/garveza/R2000_calibration$OEM_DATA;)V".
					string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
					if (Handle != IntPtr.Zero)
						return;
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// Slot 0 is the enclosing OEM_DATA, not R2000_calibration: Adpair sits one
					// level deeper, and its Java constructor takes the OEM_DATA it belongs to.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
					GC.KeepAlive (__self);
				}

			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Table for OEM_DATA; the inherited methods use it even when they are called on a
			/// MAC_DATA.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$OEM_DATA", typeof (R2000_calibration.OEM_DATA));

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
			/// Also the target of MAC_DATA's public constructors, which pass a zero handle so that
			/// only the subclass constructor creates the Java object.
			/// </summary>
			protected OEM_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/constructor[@name='R2000_calibration.OEM_DATA' and count(parameter)=2 and parameter[2][@type='byte[]']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[B)V", "")]
			public unsafe OEM_DATA (global::Com.Garveza.R2000_calibration __self, byte[] data)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				// The whole array is copied in here and copied back after construction in the
				// finally block, even if construction threw.
				IntPtr native_data = JNIEnv.NewArray (data);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (data != null) {
						JNIEnv.CopyArray (native_data, data);
						JNIEnv.DeleteLocalRef (native_data);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (data);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/constructor[@name='R2000_calibration.OEM_DATA' and count(parameter)=2 and parameter[2][@type='short']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;S)V", "")]
			public unsafe OEM_DATA (global::Com.Garveza.R2000_calibration __self, short addr)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";S)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// addr is a signed Java short: the bit pattern 0xFFFF has to be passed as
				// (short)-1.
				__args [1] = new JniArgumentValue (addr);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/constructor[@name='R2000_calibration.OEM_DATA' and count(parameter)=3 and parameter[2][@type='short'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;SI)V", "")]
			public unsafe OEM_DATA (global::Com.Garveza.R2000_calibration __self, short addr, int datav)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";SI)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// Slot order must follow the signature's "SI": slot 1 the short, slot 2 the int.
				__args [1] = new JniArgumentValue (addr);
				__args [2] = new JniArgumentValue (datav);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			/// <summary>
			/// Connector cache for AddTo(short, int); MAC_DATA inherits both the method and this
			/// connector.
			/// </summary>
			static Delegate? cb_AddTo_SI;
#pragma warning disable 0169
			static Delegate GetAddTo_SIHandler ()
			{
				if (cb_AddTo_SI is null)
					cb_AddTo_SI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPSI_V) n_AddTo_SI);
				return cb_AddTo_SI;
			}

			/// <summary>
			/// Both arguments arrive by value in the order short, int, matching the Java signature.
			/// </summary>
			static void n_AddTo_SI (IntPtr jnienv, IntPtr native__this, short addr, int datav)
			{
				global::Com.Garveza.R2000_calibration.OEM_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.OEM_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				__this.AddTo (addr, datav);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/method[@name='AddTo' and count(parameter)=2 and parameter[1][@type='short'] and parameter[2][@type='int']]"
			[global::Android.Runtime.Register ("AddTo", "(SI)V", "GetAddTo_SIHandler")]
			public virtual unsafe void AddTo (short addr, int datav)
			{
				const string __id = "AddTo.(SI)V";
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Arguments go in "(SI)V" order: AddTo(0x0010, 5) sends the short 16 and then the
				// int 5.
				__args [0] = new JniArgumentValue (addr);
				__args [1] = new JniArgumentValue (datav);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}

			static Delegate? cb_GetAddr;
#pragma warning disable 0169
			static Delegate GetGetAddrHandler ()
			{
				if (cb_GetAddr is null)
					cb_GetAddr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetAddr);
				return cb_GetAddr;
			}

			static IntPtr n_GetAddr (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.OEM_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.OEM_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// NewArray over the override's Adpair[] builds a Java object array of the pairs'
				// Java references for Java to receive.
				return JNIEnv.NewArray (__this.GetAddr ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/method[@name='GetAddr' and count(parameter)=0]"
			[global::Android.Runtime.Register ("GetAddr", "()[Lcom/garveza/R2000_calibration$OEM_DATA$Adpair;", "GetGetAddrHandler")]
			public virtual unsafe global::Com.Garveza.R2000_calibration.OEM_DATA.Adpair[] GetAddr ()
			{
				const string __id = "GetAddr.()[Lcom/garveza/R2000_calibration$OEM_DATA$Adpair;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray wraps each Java element in its managed Adpair and returns a managed
				// array. The array is a copy, so replacing an element in it changes nothing in
				// Java, but setting Addr or Val on an element writes to that pair's Java object.
				return (global::Com.Garveza.R2000_calibration.OEM_DATA.Adpair[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R2000_calibration.OEM_DATA.Adpair));
			}

			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.OEM_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.OEM_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$OEM_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				// Same ToByteData shape as the other data classes, resolved against OEM_DATA's
				// table; MAC_DATA objects reach it through inheritance.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Pabiascal_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$Pabiascal_DATA", DoNotGenerateAcw=true)]
		public class Pabiascal_DATA : global::Java.Lang.Object
		{
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$Pabiascal_DATA", typeof (R2000_calibration.Pabiascal_DATA));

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

			protected Pabiascal_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Pabiascal_DATA']/constructor[@name='R2000_calibration.Pabiascal_DATA' and count(parameter)=4 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;III)V", "")]
			public unsafe Pabiascal_DATA (global::Com.Garveza.R2000_calibration __self, int a2, int a1, int a0)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Built from the outer JNI name plus ";III)V": three Java ints after the enclosing
				// instance.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";III)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// Parameters are declared a2, a1, a0 and fill slots 1 to 3 in that order: new
				// Pabiascal_DATA(outer, 7, 8, 9) sends 7, 8, 9 as the three ints.
				__args [1] = new JniArgumentValue (a2);
				__args [2] = new JniArgumentValue (a1);
				__args [3] = new JniArgumentValue (a0);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			/// <summary>
			/// Subclass override reached from Java; its array result is copied into a new Java
			/// array.
			/// </summary>
			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Pabiascal_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Pabiascal_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Pabiascal_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				// Returns a new managed copy on each call.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath enum reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$R2000cmd", DoNotGenerateAcw=true)]
		public sealed class R2000cmd : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='carrier']"
			[Register ("carrier")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Carrier {
				// Fetches the static field from Java on every read; GetObject takes over the local
				// reference GetObjectValue produced and returns the managed wrapper for that
				// constant.
				get {
					// The key must use the Java constant's exact name, "carrier" here, even though
					// the C# property is named Carrier.
					const string __id = "carrier.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='DCOFFSETCAL']"
			[Register ("DCOFFSETCAL")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Dcoffsetcal {
				get {
					// Every constant below follows the same pattern; only the Java field name in
					// the key changes, e.g. DCOFFSETCAL behind the property Dcoffsetcal.
					const string __id = "DCOFFSETCAL.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='ENGTEST']"
			[Register ("ENGTEST")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Engtest {
				get {
					const string __id = "ENGTEST.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='GROSSGAINSCAL']"
			[Register ("GROSSGAINSCAL")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Grossgainscal {
				get {
					const string __id = "GROSSGAINSCAL.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='OEMformat']"
			[Register ("OEMformat")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd OEMformat {
				get {
					const string __id = "OEMformat.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='OEMread']"
			[Register ("OEMread")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd OEMread {
				get {
					const string __id = "OEMread.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='OEMwrite']"
			[Register ("OEMwrite")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd OEMwrite {
				get {
					const string __id = "OEMwrite.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='PABIASCAL']"
			[Register ("PABIASCAL")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Pabiascal {
				get {
					const string __id = "PABIASCAL.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='readMAC']"
			[Register ("readMAC")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd ReadMAC {
				get {
					const string __id = "readMAC.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='Regop']"
			[Register ("Regop")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd Regop {
				get {
					const string __id = "Regop.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='ReturnLossTest']"
			[Register ("ReturnLossTest")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd ReturnLossTest {
				get {
					const string __id = "ReturnLossTest.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='SetTestFre']"
			[Register ("SetTestFre")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd SetTestFre {
				get {
					const string __id = "SetTestFre.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/field[@name='writeMAC']"
			[Register ("writeMAC")]
			public static global::Com.Garveza.R2000_calibration.R2000cmd WriteMAC {
				// Values() returns every Java constant of this enum, including any not exposed as
				// a property here.
				get {
					const string __id = "writeMAC.Lcom/garveza/R2000_calibration$R2000cmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Table for the enum's Java class; the static field keys of the constants above, such
			/// as the one for PABIASCAL, are resolved through it.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$R2000cmd", typeof (R2000_calibration.R2000cmd));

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
			/// internal: callers cannot build constants; wrappers are only made from references
			/// Java returns, since a Java enum cannot gain new constants at run time.
			/// </summary>
			internal R2000cmd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/R2000_calibration$R2000cmd;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.R2000cmd ValueOf (string name)
			{
				// Creates a Java string for the name, released in finally. Java matches it against
				// its constant names exactly: ValueOf("DCOFFSETCAL") finds a constant where
				// "Dcoffsetcal" does not.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// An unmatched name makes Java's valueOf throw IllegalArgumentException, which
					// surfaces in C# as a Java exception; the finally block still frees the
					// string.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/R2000_calibration$R2000cmd;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.R2000cmd> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$R2000cmd']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/R2000_calibration$R2000cmd;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.R2000cmd[] Values ()
			{
				const string __id = "values.()[Lcom/garveza/R2000_calibration$R2000cmd;";
				try {
					// Each call builds a new Java array of the constants, in Java declaration
					// order, and GetArray copies it into a new managed array of wrappers,
					// releasing the local reference.
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Garveza.R2000_calibration.R2000cmd[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R2000_calibration.R2000cmd));
				} finally {
				}
			}
		}

		// Metadata.xml XPath enum reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$Region", DoNotGenerateAcw=true)]
		public sealed class Region : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='EU']"
			[Register ("EU")]
			public static global::Com.Garveza.R2000_calibration.Region Eu {
				get {
					// The key uses the Java constant name "EU"; the C# property is Eu.
					const string __id = "EU.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='EU2']"
			[Register ("EU2")]
			public static global::Com.Garveza.R2000_calibration.Region Eu2 {
				get {
					const string __id = "EU2.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='EU3']"
			[Register ("EU3")]
			public static global::Com.Garveza.R2000_calibration.Region Eu3 {
				get {
					const string __id = "EU3.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='IN']"
			[Register ("IN")]
			public static global::Com.Garveza.R2000_calibration.Region In {
				get {
					const string __id = "IN.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='JP']"
			[Register ("JP")]
			public static global::Com.Garveza.R2000_calibration.Region Jp {
				get {
					const string __id = "JP.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='KR']"
			[Register ("KR")]
			public static global::Com.Garveza.R2000_calibration.Region Kr {
				get {
					const string __id = "KR.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='KR2']"
			[Register ("KR2")]
			public static global::Com.Garveza.R2000_calibration.Region Kr2 {
				get {
					const string __id = "KR2.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='NA']"
			[Register ("NA")]
			public static global::Com.Garveza.R2000_calibration.Region Na {
				get {
					const string __id = "NA.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='OPEN']"
			[Register ("OPEN")]
			public static global::Com.Garveza.R2000_calibration.Region Open {
				get {
					const string __id = "OPEN.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='PRC']"
			[Register ("PRC")]
			public static global::Com.Garveza.R2000_calibration.Region Prc {
				get {
					const string __id = "PRC.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='PRC2']"
			[Register ("PRC2")]
			public static global::Com.Garveza.R2000_calibration.Region Prc2 {
				get {
					const string __id = "PRC2.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/field[@name='UNSPEC']"
			[Register ("UNSPEC")]
			public static global::Com.Garveza.R2000_calibration.Region Unspec {
				get {
					const string __id = "UNSPEC.Lcom/garveza/R2000_calibration$Region;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$Region", typeof (R2000_calibration.Region));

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
			/// internal, as for R2000cmd: Region values come only from Java.
			/// </summary>
			internal Region (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/R2000_calibration$Region;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.Region ValueOf (string name)
			{
				// Same lookup as R2000cmd.ValueOf, against Region's constant names, e.g. "EU2"
				// rather than "Eu2".
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/R2000_calibration$Region;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Region']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/R2000_calibration$Region;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.Region[] Values ()
			{
				// Region.Values() likewise returns a new managed array on each call, so cache it
				// if it is read often.
				const string __id = "values.()[Lcom/garveza/R2000_calibration$Region;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Garveza.R2000_calibration.Region[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R2000_calibration.Region));
				} finally {
				}
			}
		}

		// Metadata.xml XPath enum reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$SubCmd", DoNotGenerateAcw=true)]
		public sealed class SubCmd : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/field[@name='En_low_power_gpio']"
			[Register ("En_low_power_gpio")]
			public static global::Com.Garveza.R2000_calibration.SubCmd EnLowPowerGpio {
				get {
					// The Java constant En_low_power_gpio is exposed as EnLowPowerGpio; only the
					// key keeps the Java spelling.
					const string __id = "En_low_power_gpio.Lcom/garveza/R2000_calibration$SubCmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.SubCmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/field[@name='ReadAD']"
			[Register ("ReadAD")]
			public static global::Com.Garveza.R2000_calibration.SubCmd ReadAD {
				get {
					const string __id = "ReadAD.Lcom/garveza/R2000_calibration$SubCmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.SubCmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/field[@name='SendControl']"
			[Register ("SendControl")]
			public static global::Com.Garveza.R2000_calibration.SubCmd SendControl {
				get {
					const string __id = "SendControl.Lcom/garveza/R2000_calibration$SubCmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.SubCmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/field[@name='SetTestAntPow']"
			[Register ("SetTestAntPow")]
			public static global::Com.Garveza.R2000_calibration.SubCmd SetTestAntPow {
				get {
					const string __id = "SetTestAntPow.Lcom/garveza/R2000_calibration$SubCmd;";
					var __v = _members.StaticFields.GetObjectValue (__id);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.SubCmd> (__v.Handle, JniHandleOwnership.TransferLocalRef)!;
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$SubCmd", typeof (R2000_calibration.SubCmd));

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

			internal SubCmd (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/method[@name='Value' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Value", "()I", "")]
			public unsafe int Value ()
			{
				// Not virtual in C# and registered with no connector, so it cannot be overridden
				// from C#. The call is still a virtual JNI call, so Java picks the implementation
				// the constant's own class provides, if it has one.
				return _members.InstanceMethods.InvokeAbstractInt32Method ("Value.()I", this, null);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/R2000_calibration$SubCmd;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.SubCmd ValueOf (string name)
			{
				// Same name lookup and exception behaviour as the other enums' ValueOf.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/R2000_calibration$SubCmd;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.SubCmd> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$SubCmd']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/garveza/R2000_calibration$SubCmd;", "")]
			public static unsafe global::Com.Garveza.R2000_calibration.SubCmd[] Values ()
			{
				const string __id = "values.()[Lcom/garveza/R2000_calibration$SubCmd;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Garveza.R2000_calibration.SubCmd[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R2000_calibration.SubCmd));
				} finally {
				}
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$TagLED_DATA", DoNotGenerateAcw=true)]
		public class TagLED_DATA : global::Java.Lang.Object
		{
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Table for TagLED_DATA; the accessors below are Java method calls resolved through
			/// it, not field reads.
			/// </summary>
			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$TagLED_DATA", typeof (R2000_calibration.TagLED_DATA));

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

			protected TagLED_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/constructor[@name='R2000_calibration.TagLED_DATA' and count(parameter)=1 and parameter[1][@type='R2000_calibration']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;)V", "")]
			public unsafe TagLED_DATA (global::Com.Garveza.R2000_calibration __self)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Built from the outer JNI name plus ";)V": this overload takes only the enclosing
				// instance.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/constructor[@name='R2000_calibration.TagLED_DATA' and count(parameter)=3 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[BI)V", "")]
			public unsafe TagLED_DATA (global::Com.Garveza.R2000_calibration __self, byte[] revddata, int len)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Signature ";[BI)V": the array, then an int.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[BI)V";
				if (Handle != IntPtr.Zero)
					return;
				// len travels separately from the array, and the whole revddata is copied either
				// way: a 256-byte buffer with len 30 still copies 256 bytes in and 256 back.
				IntPtr native_revddata = JNIEnv.NewArray (revddata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_revddata);
					__args [2] = new JniArgumentValue (len);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copy-back after construction: any bytes the Java constructor rewrote show up
					// in revddata.
					if (revddata != null) {
						JNIEnv.CopyArray (native_revddata, revddata);
						JNIEnv.DeleteLocalRef (native_revddata);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (revddata);
				}
			}

			/// <summary>
			/// Each accessor of TagLED_DATA has its own connector, so a subclass can override any
			/// one of them alone.
			/// </summary>
			static Delegate? cb_Antenna;
#pragma warning disable 0169
			static Delegate GetAntennaHandler ()
			{
				if (cb_Antenna is null)
					cb_Antenna = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Antenna);
				return cb_Antenna;
			}

			static int n_Antenna (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns the override's int by value; no reference is involved.
				return __this.Antenna ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Antenna' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Antenna", "()I", "GetAntennaHandler")]
			public virtual unsafe int Antenna ()
			{
				const string __id = "Antenna.()I";

				// Each accessor is a JNI method call, not a cached value: calling Antenna() in a
				// loop over many tags makes one Java call per iteration, so read it once into a
				// local where that matters.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Data;
#pragma warning disable 0169
			static Delegate GetDataHandler ()
			{
				if (cb_Data is null)
					cb_Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Data);
				return cb_Data;
			}

			static IntPtr n_Data (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Copies the override's byte[] into a new Java array for Java to own.
				return JNIEnv.NewArray (__this.Data ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Data' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Data", "()[B", "GetDataHandler")]
			public virtual unsafe byte[] Data ()
			{
				const string __id = "Data.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A new managed copy on every call; changing it does not change the Java object,
				// and two calls return two separate arrays.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate? cb_Frequency;
#pragma warning disable 0169
			static Delegate GetFrequencyHandler ()
			{
				if (cb_Frequency is null)
					cb_Frequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Frequency);
				return cb_Frequency;
			}

			static int n_Frequency (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Frequency ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Frequency' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Frequency", "()I", "GetFrequencyHandler")]
			public virtual unsafe int Frequency ()
			{
				const string __id = "Frequency.()I";

				// Java int returned by value, with the same virtual or non-virtual handling as the
				// other virtual members.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Lqi;
#pragma warning disable 0169
			static Delegate GetLqiHandler ()
			{
				if (cb_Lqi is null)
					cb_Lqi = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Lqi);
				return cb_Lqi;
			}

			static int n_Lqi (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Lqi ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Lqi' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Lqi", "()I", "GetLqiHandler")]
			public virtual unsafe int Lqi ()
			{
				const string __id = "Lqi.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Phase;
#pragma warning disable 0169
			static Delegate GetPhaseHandler ()
			{
				if (cb_Phase is null)
					cb_Phase = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Phase);
				return cb_Phase;
			}

			static int n_Phase (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Phase ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Phase' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Phase", "()I", "GetPhaseHandler")]
			public virtual unsafe int Phase ()
			{
				const string __id = "Phase.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Protocol;
#pragma warning disable 0169
			static Delegate GetProtocolHandler ()
			{
				if (cb_Protocol is null)
					cb_Protocol = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Protocol);
				return cb_Protocol;
			}

			static int n_Protocol (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Protocol ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Protocol' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Protocol", "()I", "GetProtocolHandler")]
			public virtual unsafe int Protocol ()
			{
				const string __id = "Protocol.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_ReadCount;
#pragma warning disable 0169
			static Delegate GetReadCountHandler ()
			{
				if (cb_ReadCount is null)
					cb_ReadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReadCount);
				return cb_ReadCount;
			}

			static int n_ReadCount (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.ReadCount ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='ReadCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ReadCount", "()I", "GetReadCountHandler")]
			public virtual unsafe int ReadCount ()
			{
				const string __id = "ReadCount.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_TagEpc;
#pragma warning disable 0169
			static Delegate GetTagEpcHandler ()
			{
				if (cb_TagEpc is null)
					cb_TagEpc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TagEpc);
				return cb_TagEpc;
			}

			static IntPtr n_TagEpc (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Same array hand-off as Data: the override's result is copied into a new Java
				// byte[].
				return JNIEnv.NewArray (__this.TagEpc ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='TagEpc' and count(parameter)=0]"
			[global::Android.Runtime.Register ("TagEpc", "()[B", "GetTagEpcHandler")]
			public virtual unsafe byte[] TagEpc ()
			{
				const string __id = "TagEpc.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// TagEpc, like Data, returns a fresh managed copy each call; compare EPCs by
				// content, for example with SequenceEqual, since two calls never return the same
				// array object.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate? cb_Timestamp;
#pragma warning disable 0169
			static Delegate GetTimestampHandler ()
			{
				if (cb_Timestamp is null)
					cb_Timestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Timestamp);
				return cb_Timestamp;
			}

			static int n_Timestamp (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TagLED_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TagLED_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Timestamp ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TagLED_DATA']/method[@name='Timestamp' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Timestamp", "()I", "GetTimestampHandler")]
			public virtual unsafe int Timestamp ()
			{
				const string __id = "Timestamp.()I";

				// Signed 32-bit Java int; a value with the top bit set arrives negative, e.g.
				// 0x80000000 as -2147483648.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$Tagtemperture_DATA", DoNotGenerateAcw=true)]
		public class Tagtemperture_DATA : global::Java.Lang.Object
		{
			/// <summary>
			/// Same layout as TagLED_DATA but a separate Java class with its own handle and table;
			/// the two types are not related by inheritance here.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$Tagtemperture_DATA", typeof (R2000_calibration.Tagtemperture_DATA));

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

			protected Tagtemperture_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/constructor[@name='R2000_calibration.Tagtemperture_DATA' and count(parameter)=1 and parameter[1][@type='R2000_calibration']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;)V", "")]
			public unsafe Tagtemperture_DATA (global::Com.Garveza.R2000_calibration __self)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/constructor[@name='R2000_calibration.Tagtemperture_DATA' and count(parameter)=3 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[BI)V", "")]
			public unsafe Tagtemperture_DATA (global::Com.Garveza.R2000_calibration __self, byte[] revddata, int wordCount)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// wordCount is sent unchanged beside a full copy of revddata: an 8-byte array with
				// wordCount 3 still copies all 8 bytes in and back.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[BI)V";
				if (Handle != IntPtr.Zero)
					return;
				IntPtr native_revddata = JNIEnv.NewArray (revddata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_revddata);
					__args [2] = new JniArgumentValue (wordCount);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (revddata != null) {
						JNIEnv.CopyArray (native_revddata, revddata);
						JNIEnv.DeleteLocalRef (native_revddata);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (revddata);
				}
			}

			/// <summary>
			/// Separate connector fields from TagLED_DATA's, since static fields belong to each
			/// declaring class.
			/// </summary>
			static Delegate? cb_Antenna;
#pragma warning disable 0169
			static Delegate GetAntennaHandler ()
			{
				if (cb_Antenna is null)
					cb_Antenna = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Antenna);
				return cb_Antenna;
			}

			static int n_Antenna (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Antenna ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Antenna' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Antenna", "()I", "GetAntennaHandler")]
			public virtual unsafe int Antenna ()
			{
				const string __id = "Antenna.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Data;
#pragma warning disable 0169
			static Delegate GetDataHandler ()
			{
				if (cb_Data is null)
					cb_Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Data);
				return cb_Data;
			}

			static IntPtr n_Data (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.Data ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Data' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Data", "()[B", "GetDataHandler")]
			public virtual unsafe byte[] Data ()
			{
				const string __id = "Data.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// A new managed copy per call, as in TagLED_DATA.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate? cb_Frequency;
#pragma warning disable 0169
			static Delegate GetFrequencyHandler ()
			{
				if (cb_Frequency is null)
					cb_Frequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Frequency);
				return cb_Frequency;
			}

			static int n_Frequency (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Frequency ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Frequency' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Frequency", "()I", "GetFrequencyHandler")]
			public virtual unsafe int Frequency ()
			{
				const string __id = "Frequency.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Lqi;
#pragma warning disable 0169
			static Delegate GetLqiHandler ()
			{
				if (cb_Lqi is null)
					cb_Lqi = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Lqi);
				return cb_Lqi;
			}

			static int n_Lqi (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Lqi ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Lqi' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Lqi", "()I", "GetLqiHandler")]
			public virtual unsafe int Lqi ()
			{
				const string __id = "Lqi.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Phase;
#pragma warning disable 0169
			static Delegate GetPhaseHandler ()
			{
				if (cb_Phase is null)
					cb_Phase = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Phase);
				return cb_Phase;
			}

			static int n_Phase (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Phase ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Phase' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Phase", "()I", "GetPhaseHandler")]
			public virtual unsafe int Phase ()
			{
				const string __id = "Phase.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_Protocol;
#pragma warning disable 0169
			static Delegate GetProtocolHandler ()
			{
				if (cb_Protocol is null)
					cb_Protocol = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Protocol);
				return cb_Protocol;
			}

			static int n_Protocol (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Protocol ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Protocol' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Protocol", "()I", "GetProtocolHandler")]
			public virtual unsafe int Protocol ()
			{
				const string __id = "Protocol.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_ReadCount;
#pragma warning disable 0169
			static Delegate GetReadCountHandler ()
			{
				if (cb_ReadCount is null)
					cb_ReadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReadCount);
				return cb_ReadCount;
			}

			static int n_ReadCount (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.ReadCount ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='ReadCount' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ReadCount", "()I", "GetReadCountHandler")]
			public virtual unsafe int ReadCount ()
			{
				const string __id = "ReadCount.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

			static Delegate? cb_TagEpc;
#pragma warning disable 0169
			static Delegate GetTagEpcHandler ()
			{
				if (cb_TagEpc is null)
					cb_TagEpc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TagEpc);
				return cb_TagEpc;
			}

			static IntPtr n_TagEpc (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.TagEpc ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='TagEpc' and count(parameter)=0]"
			[global::Android.Runtime.Register ("TagEpc", "()[B", "GetTagEpcHandler")]
			public virtual unsafe byte[] TagEpc ()
			{
				const string __id = "TagEpc.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate? cb_Timestamp;
#pragma warning disable 0169
			static Delegate GetTimestampHandler ()
			{
				if (cb_Timestamp is null)
					cb_Timestamp = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Timestamp);
				return cb_Timestamp;
			}

			static int n_Timestamp (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.Tagtemperture_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Tagtemperture_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Timestamp ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$Tagtemperture_DATA']/method[@name='Timestamp' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Timestamp", "()I", "GetTimestampHandler")]
			public virtual unsafe int Timestamp ()
			{
				const string __id = "Timestamp.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TestFre_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$TestFre_DATA", DoNotGenerateAcw=true)]
		public class TestFre_DATA : global::Java.Lang.Object
		{
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$TestFre_DATA", typeof (R2000_calibration.TestFre_DATA));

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

			protected TestFre_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TestFre_DATA']/constructor[@name='R2000_calibration.TestFre_DATA' and count(parameter)=3 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;II)V", "")]
			public unsafe TestFre_DATA (global::Com.Garveza.R2000_calibration __self, int res, int fre)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Built from the outer JNI name plus ";II)V": two Java ints after the enclosing
				// instance.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";II)V";
				if (Handle != IntPtr.Zero)
					return;
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// res then fre, as two Java ints in that order after the enclosing instance: new
				// TestFre_DATA(outer, 3, 4) sends 3 and then 4.
				__args [1] = new JniArgumentValue (res);
				__args [2] = new JniArgumentValue (fre);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				GC.KeepAlive (__self);
			}

			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.TestFre_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.TestFre_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$TestFre_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Returns a new managed copy on each call.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']"
		[global::Android.Runtime.Register ("com/garveza/R2000_calibration$VSWRReturnloss_DATA", DoNotGenerateAcw=true)]
		public class VSWRReturnloss_DATA : global::Java.Lang.Object
		{
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			static readonly JniPeerMembers _members =
				new XAPeerMembers ("com/garveza/R2000_calibration$VSWRReturnloss_DATA", typeof (R2000_calibration.VSWRReturnloss_DATA));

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

			protected VSWRReturnloss_DATA (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/constructor[@name='R2000_calibration.VSWRReturnloss_DATA' and count(parameter)=2 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='byte[]']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;[B)V", "")]
			public unsafe VSWRReturnloss_DATA (global::Com.Garveza.R2000_calibration __self, byte[] bytedata)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Signature ";[B)V" for the byte[] overload; the five-argument overload below is
				// told apart by its longer descriptor list.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
				if (Handle != IntPtr.Zero)
					return;
				IntPtr native_bytedata = JNIEnv.NewArray (bytedata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_bytedata);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (bytedata != null) {
						JNIEnv.CopyArray (native_bytedata, bytedata);
						JNIEnv.DeleteLocalRef (native_bytedata);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (bytedata);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/constructor[@name='R2000_calibration.VSWRReturnloss_DATA' and count(parameter)=5 and parameter[1][@type='R2000_calibration'] and parameter[2][@type='int'] and parameter[3][@type='int[]'] and parameter[4][@type='int[]'] and parameter[5][@type='R2000_calibration.Region']]"
			[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/R2000_calibration;I[I[ILcom/garveza/R2000_calibration$Region;)V", "")]
			public unsafe VSWRReturnloss_DATA (global::Com.Garveza.R2000_calibration __self, int pow, int[] lifreary, int[] antsary, global::Com.Garveza.R2000_calibration.Region reg)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Only the outer-instance part comes from GetJniName; the Region descriptor is
				// written into the string and must stay in step with Region's Register name.
				string __id = "(L" + JNIEnv.GetJniName (GetType ().DeclaringType) + ";I[I[ILcom/garveza/R2000_calibration$Region;)V";
				if (Handle != IntPtr.Zero)
					return;
				// Both int arrays are copied in full: a 50-element lifreary and a 4-element
				// antsary become a 50-element and a 4-element Java int[].
				IntPtr native_lifreary = JNIEnv.NewArray (lifreary);
				IntPtr native_antsary = JNIEnv.NewArray (antsary);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (pow);
					__args [2] = new JniArgumentValue (native_lifreary);
					__args [3] = new JniArgumentValue (native_antsary);
					// A null reg is sent as a null reference; otherwise the enum constant's own
					// Java reference is passed.
					__args [4] = new JniArgumentValue ((reg == null) ? IntPtr.Zero : ((global::Java.Lang.Object) reg).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (lifreary != null) {
						JNIEnv.CopyArray (native_lifreary, lifreary);
						JNIEnv.DeleteLocalRef (native_lifreary);
					}
					// Each array is copied back and released on its own, so a null for one does
					// not stop cleanup of the other.
					if (antsary != null) {
						JNIEnv.CopyArray (native_antsary, antsary);
						JNIEnv.DeleteLocalRef (native_antsary);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (lifreary);
					GC.KeepAlive (antsary);
					// reg gets a KeepAlive too, because its handle was placed in slot 4 and must
					// stay valid until construction is done.
					GC.KeepAlive (reg);
				}
			}

			static Delegate? cb_Ants;
#pragma warning disable 0169
			static Delegate GetAntsHandler ()
			{
				if (cb_Ants is null)
					cb_Ants = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Ants);
				return cb_Ants;
			}

			static IntPtr n_Ants (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Converts the override's IList of Integer into a local reference to a Java list
				// returned to Java.
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.ToLocalJniHandle (__this.Ants ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='Ants' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Ants", "()Ljava/util/List;", "GetAntsHandler")]
			public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer?>? Ants ()
			{
				const string __id = "Ants.()Ljava/util/List;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Backed by the Java list; each element is a boxed Java.Lang.Integer, so call
				// IntValue() on it to get an int.
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_LiFre;
#pragma warning disable 0169
			static Delegate GetLiFreHandler ()
			{
				if (cb_LiFre is null)
					cb_LiFre = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_LiFre);
				return cb_LiFre;
			}

			static IntPtr n_LiFre (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.ToLocalJniHandle (__this.LiFre ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='LiFre' and count(parameter)=0]"
			[global::Android.Runtime.Register ("LiFre", "()Ljava/util/List;", "GetLiFreHandler")]
			public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Integer?>? LiFre ()
			{
				const string __id = "LiFre.()Ljava/util/List;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Java.Lang.Integer?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_Lires;
#pragma warning disable 0169
			static Delegate GetLiresHandler ()
			{
				if (cb_Lires is null)
					cb_Lires = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Lires);
				return cb_Lires;
			}

			static IntPtr n_Lires (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Lires carries Java Byte elements, so this uses JavaList<Java.Lang.Byte?>, unlike
				// the Integer lists of Ants and LiFre; the element type has to match what the Java
				// list holds.
				return global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.ToLocalJniHandle (__this.Lires ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='Lires' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Lires", "()Ljava/util/List;", "GetLiresHandler")]
			public virtual unsafe global::System.Collections.Generic.IList<global::Java.Lang.Byte?>? Lires ()
			{
				const string __id = "Lires.()Ljava/util/List;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JavaList<global::Java.Lang.Byte?>.FromJniHandle (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_Power;
#pragma warning disable 0169
			static Delegate GetPowerHandler ()
			{
				if (cb_Power is null)
					cb_Power = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Power);
				return cb_Power;
			}

			static int n_Power (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return __this.Power ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='Power' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Power", "()I", "GetPowerHandler")]
			public virtual unsafe int Power ()
			{
				const string __id = "Power.()I";

				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				// Power comes back as a Java int by value.
				return __rm;
			}

			static Delegate? cb_Regb;
#pragma warning disable 0169
			static Delegate GetRegbHandler ()
			{
				if (cb_Regb is null)
					cb_Regb = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Regb);
				return cb_Regb;
			}

			static IntPtr n_Regb (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// JNIEnv.ToLocalJniHandle gives a new local reference to the Java object behind
				// the override's Region, which Java receives as the return value.
				return JNIEnv.ToLocalJniHandle (__this.Regb ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='Regb' and count(parameter)=0]"
			[global::Android.Runtime.Register ("Regb", "()Lcom/garveza/R2000_calibration$Region;", "GetRegbHandler")]
			public virtual unsafe global::Com.Garveza.R2000_calibration.Region? Regb ()
			{
				const string __id = "Regb.()Lcom/garveza/R2000_calibration$Region;";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject takes over the returned reference and yields the managed Region
				// wrapper; the Region? return type allows a null Java result.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.Region> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			static Delegate? cb_ToByteData;
#pragma warning disable 0169
			static Delegate GetToByteDataHandler ()
			{
				if (cb_ToByteData is null)
					cb_ToByteData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToByteData);
				return cb_ToByteData;
			}

			static IntPtr n_ToByteData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R2000_calibration.VSWRReturnloss_DATA> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				return JNIEnv.NewArray (__this.ToByteData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='R2000_calibration$VSWRReturnloss_DATA']/method[@name='ToByteData' and count(parameter)=0]"
			[global::Android.Runtime.Register ("ToByteData", "()[B", "GetToByteDataHandler")]
			public virtual unsafe byte[] ToByteData ()
			{
				const string __id = "ToByteData.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Same ToByteData shape as the other data classes; a new managed copy is returned
				// on each call.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}
	}
}
