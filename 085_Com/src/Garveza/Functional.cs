/*
 * Exposes the static methods of the Java class com/garveza/Functional to C#. Each wrapper packs
 * its arguments into a JniArgumentValue buffer and invokes the Java method by its "name.signature"
 * key through the shared _members table. It then turns the returned local reference into a managed
 * string, array or object. Java strings and arrays made for arguments are local references
 * released in finally blocks, and argument arrays are copied back after the call. The instance
 * constructor is the only member that creates a Java object; every other public method is static.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	/// <summary>
	/// DoNotGenerateAcw=true marks this as a binding over an existing Java class, so no Java
	/// callable wrapper is produced for it and the Java class itself must be present at run time.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/Functional", DoNotGenerateAcw=true)]
	public class Functional : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for com/garveza/Functional, resolved through the shared peer
		/// members.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Threshold class and type tell the runtime where this binding's own members stop; both
		/// come from the same _members, so they stay consistent with class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// Used when the runtime wraps an already existing Java reference; transfer decides whether
		/// this wrapper takes over that reference and later releases it.
		/// </summary>
		protected Functional (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Single lookup table for the whole class: it ties the JNI name to this managed type, and
		/// every Invoke call below finds its Java method through it by the "name.signature" string
		/// passed in.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/garveza/Functional", typeof (Functional));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Functional () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java object already backs this instance, so a second Java
			// object must not be created.
			if (Handle != IntPtr.Zero)
				return;

			global::Java.Interop.JniObjectReference reference;
			// These three steps must run in this order: StartCreateInstance creates the Java
			// object through the no-argument "()V" constructor, SetHandle attaches it and takes
			// over its local reference, and FinishCreateInstance completes the pairing with this
			// wrapper.
			reference = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// The Java signature takes an Enum array and an int and returns an Enum; because the type
		/// parameter T is erased, the result comes back as a plain Java.Lang.Object that callers
		/// must cast to the enum wrapper they expect.
		/// </summary>
		[global::Android.Runtime.Register ("IntConvertToE", "([Ljava/lang/Enum;I)Ljava/lang/Enum;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T extends java.lang.Enum<T>"})]
		public unsafe static global::Java.Lang.Object IntConvertToE (global::Java.Lang.Object[] te, int order)
		{
			// The managed array is copied into a new Java array whose local reference this method
			// owns until the finally block deletes it.
			IntPtr native_te = global::Android.Runtime.JNIEnv.NewArray (te);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_te);
				__args [1] = new JniArgumentValue (order);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("IntConvertToE.([Ljava/lang/Enum;I)Ljava/lang/Enum;", __args);
				// TransferLocalRef hands the returned local reference to the wrapper, which
				// releases it, so __rm must not be used afterwards.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Copy-back and delete run only for a non-null array; elements the Java method
				// changed are then written back into te.
				if (te != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_te, te);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_te);
				}
				// Keeps the managed array reachable until the Java call and the copy-back have
				// finished.
				GC.KeepAlive (te);
			}
		}

		[global::Android.Runtime.Register ("Int_To_LBytes", "(I)Ljava/util/List;", "")]
		public unsafe static global::System.Collections.Generic.IList<global::Java.Lang.Byte> Int_To_LBytes (int values)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (values);
			// Wraps the returned java.util.List handle as an IList of Java.Lang.Byte, so each
			// element is a Java Byte object rather than a C# byte.
			return global::Android.Runtime.JavaList<global::Java.Lang.Byte>.FromJniHandle (_members.StaticMethods.InvokeObjectMethod ("Int_To_LBytes.(I)Ljava/util/List;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("Int_To_bytes", "(I)[B", "")]
		public unsafe static byte[] Int_To_bytes (int values)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (values);
			// JNI signature "(I)[B" means one int in and a byte array out; GetArray reads that
			// Java byte array into a managed byte[] and takes over the local reference.
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("Int_To_bytes.(I)[B", __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		[global::Android.Runtime.Register ("binarystr_Bytes", "(Ljava/lang/String;)[B", "")]
		public unsafe static byte[] Binarystr_Bytes (string binaryStr)
		{
			// The C# string becomes a Java string local reference; Java strings are immutable, so
			// nothing is copied back and the finally only deletes the reference.
			IntPtr native_binaryStr = global::Android.Runtime.JNIEnv.NewString (binaryStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_binaryStr);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("binarystr_Bytes.(Ljava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_binaryStr);
			}
		}

		/// <summary>
		/// Takes sbyte because a Java byte is signed: the bit pattern 0xFF is passed as -1.
		/// </summary>
		[global::Android.Runtime.Register ("byte_HexString", "(B)Ljava/lang/String;", "")]
		public unsafe static string Byte_HexString (sbyte bArray)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (bArray);
			return global::Android.Runtime.JNIEnv.GetString (_members.StaticMethods.InvokeObjectMethod ("byte_HexString.(B)Ljava/lang/String;", __args).Handle, JniHandleOwnership.TransferLocalRef);
		}

		[global::Android.Runtime.Register ("bytes_Hexstr", "([B)Ljava/lang/String;", "")]
		public unsafe static string Bytes_Hexstr (byte[] bArray)
		{
			IntPtr native_bArray = global::Android.Runtime.JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bArray);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("bytes_Hexstr.([B)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bArray != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bArray, bArray);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bArray);
				}
				GC.KeepAlive (bArray);
			}
		}

		/// <summary>
		/// Overload with signature "([BII)", sending the array plus st and len as two ints; their
		/// range against bArray.Length is not checked here, so any bounds rule is the Java
		/// method's.
		/// </summary>
		[global::Android.Runtime.Register ("bytes_Hexstr", "([BII)Ljava/lang/String;", "")]
		public unsafe static string Bytes_Hexstr (byte[] bArray, int st, int len)
		{
			IntPtr native_bArray = global::Android.Runtime.JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_bArray);
				__args [1] = new JniArgumentValue (st);
				__args [2] = new JniArgumentValue (len);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("bytes_Hexstr.([BII)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bArray != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bArray, bArray);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bArray);
				}
				GC.KeepAlive (bArray);
			}
		}

		/// <summary>
		/// The short comes back as a primitive through InvokeInt16Method, so there is no returned
		/// reference to take over; only the argument array needs cleanup.
		/// </summary>
		[global::Android.Runtime.Register ("bytes_Short16", "([BI)S", "")]
		public unsafe static short Bytes_Short16 (byte[] bytes, int startindex)
		{
			IntPtr native_bytes = global::Android.Runtime.JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_bytes);
				__args [1] = new JniArgumentValue (startindex);
				return _members.StaticMethods.InvokeInt16Method ("bytes_Short16.([BI)S", __args);
			} finally {
				if (bytes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bytes, bytes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		/// <summary>
		/// Signature "([B)[S": a byte array in and a Java short array out, read into a managed
		/// short[] by GetArray.
		/// </summary>
		[global::Android.Runtime.Register ("bytes_Short16s", "([B)[S", "")]
		public unsafe static short[] Bytes_Short16s (byte[] bytes)
		{
			IntPtr native_bytes = global::Android.Runtime.JNIEnv.NewArray (bytes);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bytes);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("bytes_Short16s.([B)[S", __args);
				return (short[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				if (bytes != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bytes, bytes);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bytes);
				}
				GC.KeepAlive (bytes);
			}
		}

		[global::Android.Runtime.Register ("hexstr_Bytes", "(Ljava/lang/String;)[B", "")]
		public unsafe static byte[] Hexstr_Bytes (string hexStr)
		{
			IntPtr native_hexStr = global::Android.Runtime.JNIEnv.NewString (hexStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hexStr);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("hexstr_Bytes.(Ljava/lang/String;)[B", __args);
				return (byte[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexStr);
			}
		}

		/// <summary>
		/// Same string-in pattern as Hexstr_Bytes, but the Java result is a short array, so
		/// GetArray is given typeof(short).
		/// </summary>
		[global::Android.Runtime.Register ("hexstr_Short16s", "(Ljava/lang/String;)[S", "")]
		public unsafe static short[] Hexstr_Short16s (string hexStr)
		{
			IntPtr native_hexStr = global::Android.Runtime.JNIEnv.NewString (hexStr);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hexStr);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("hexstr_Short16s.(Ljava/lang/String;)[S", __args);
				return (short[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (short));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexStr);
			}
		}

		/// <summary>
		/// A C# short maps to JNI type S; the returned Java byte array is read into a managed
		/// byte[].
		/// </summary>
		[global::Android.Runtime.Register ("short_To_bytes", "(S)[B", "")]
		public unsafe static byte[] Short_To_bytes (short values)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (values);
			return (byte[]) global::Android.Runtime.JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("short_To_bytes.(S)[B", __args).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// As with the byte array wrappers, bArray is copied into a Java short array and copied
		/// back after the call, so its contents can change if the Java method writes to it.
		/// </summary>
		[global::Android.Runtime.Register ("shorts_HexStr", "([S)Ljava/lang/String;", "")]
		public unsafe static string Shorts_HexStr (short[] bArray)
		{
			IntPtr native_bArray = global::Android.Runtime.JNIEnv.NewArray (bArray);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_bArray);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("shorts_HexStr.([S)Ljava/lang/String;", __args);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				if (bArray != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_bArray, bArray);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bArray);
				}
				GC.KeepAlive (bArray);
			}
		}
	}
}
