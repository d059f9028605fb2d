#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	[global::Android.Runtime.Register ("com/garveza/TagData", DoNotGenerateAcw=true)]
	public class TagData : global::Java.Lang.Object {
		/// <summary>
		/// The same class handle as ThresholdClass, exposed as nint for other code in the assembly.
		/// </summary>
		internal static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "Trimming does not have access to Android.Runtime.DynamicallyAccessedMemberTypes.PublicMethods")]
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
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Implementing Java.Interop.IJavaPeerable, which makes the JNI bindings work, also makes the trimmer aware we're implementing Type.GetType(string)!")]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java reference that already exists; the ownership flag decides whether this
		/// object takes over that reference.
		/// </summary>
		protected TagData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "([B)V", "")]
		public unsafe TagData (byte[]? epcdata) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// epcdata is copied element by element into a new Java byte array, so a three-byte
			// input gives a three-element Java array.
			IntPtr native_epcdata = global::Android.Runtime.JNIEnv.NewArray (epcdata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_epcdata);
				var __r = _members.InstanceMethods.StartCreateInstance ("([B)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B)V", this, __args);
			} finally {
				// The copy-back has to happen before the local reference is deleted, because the
				// Java array can no longer be reached afterward.
				if (epcdata != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_epcdata, epcdata);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epcdata);
				}
				GC.KeepAlive (epcdata);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([B[B)V", "")]
		public unsafe TagData (byte[]? epcdata, byte[]? crc) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_epcdata = global::Android.Runtime.JNIEnv.NewArray (epcdata);
			// Each array gets its own Java copy, and the finally block checks them separately. A
			// null crc is sent as a Java null while epcdata is still copied back.
			IntPtr native_crc = global::Android.Runtime.JNIEnv.NewArray (crc);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_epcdata);
				__args [1] = new JniArgumentValue (native_crc);
				var __r = _members.InstanceMethods.StartCreateInstance ("([B[B)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B[B)V", this, __args);
			} finally {
				if (epcdata != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_epcdata, epcdata);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epcdata);
				}
				if (crc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_crc, crc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_crc);
				}
				GC.KeepAlive (epcdata);
				GC.KeepAlive (crc);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([B[B[B)V", "")]
		public unsafe TagData (byte[]? pc, byte[]? epc, byte[]? crc) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_pc = global::Android.Runtime.JNIEnv.NewArray (pc);
			IntPtr native_epc = global::Android.Runtime.JNIEnv.NewArray (epc);
			IntPtr native_crc = global::Android.Runtime.JNIEnv.NewArray (crc);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_pc);
				__args [1] = new JniArgumentValue (native_epc);
				// Positions follow the signature ([B[B[B)V: pc first, then epc, then crc. Swapping
				// two byte arrays would still compile but would reach the wrong Java parameters.
				__args [2] = new JniArgumentValue (native_crc);
				var __r = _members.InstanceMethods.StartCreateInstance ("([B[B[B)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([B[B[B)V", this, __args);
			} finally {
				if (pc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_pc, pc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_pc);
				}
				if (epc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_epc, epc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
				}
				if (crc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_crc, crc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_crc);
				}
				GC.KeepAlive (pc);
				GC.KeepAlive (epc);
				GC.KeepAlive (crc);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
		public unsafe TagData (string? hexstrdata) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// A Java string is created from hexstrdata for this call and deleted in finally. No
			// KeepAlive is needed, because no managed wrapper's handle is passed.
			IntPtr native_hexstrdata = global::Android.Runtime.JNIEnv.NewString (hexstrdata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_hexstrdata);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexstrdata);
			}
		}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
		public unsafe TagData (string? hexstrdata, string? hexstrcrc) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_hexstrdata = global::Android.Runtime.JNIEnv.NewString (hexstrdata);
			// Two independent Java strings, data then crc, match the (String, String) signature.
			// Both are freed after construction, whether or not it succeeds.
			IntPtr native_hexstrcrc = global::Android.Runtime.JNIEnv.NewString (hexstrcrc);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_hexstrdata);
				__args [1] = new JniArgumentValue (native_hexstrcrc);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexstrdata);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexstrcrc);
			}
		}

		/// <summary>
		/// Handler delegate for CRC, built on first request by GetCRCHandler and then reused.
		/// </summary>
		static Delegate? cb_CRC;
#pragma warning disable 0169
		static Delegate GetCRCHandler ()
		{
			if (cb_CRC == null)
				cb_CRC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CRC);
			return cb_CRC;
		}

		static IntPtr n_CRC (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the existing managed peer for the Java object without owning the reference,
			// then calls CRC, which may be overridden.
			global::Com.Garveza.TagData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed byte[] is copied into a new Java array, which is returned as a local
			// reference.
			return global::Android.Runtime.JNIEnv.NewArray (__this.CRC ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("CRC", "()[B", "GetCRCHandler")]
		public virtual unsafe byte[] CRC ()
		{
			// GetArray takes ownership of the Java array reference, copies its bytes into a new
			// byte[] and releases the reference. Changing the returned array therefore leaves the
			// Java object untouched.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("CRC.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate? cb_Epc;
#pragma warning disable 0169
		static Delegate GetEpcHandler ()
		{
			if (cb_Epc == null)
				cb_Epc = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Epc);
			return cb_Epc;
		}

		static IntPtr n_Epc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.NewArray (__this.Epc ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("Epc", "()[B", "GetEpcHandler")]
		public virtual unsafe byte[] Epc ()
		{
			// Same copy-out as CRC. The key "Epc.()[B" has to match the Java method name and
			// descriptor for the method lookup to succeed.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("Epc.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		static Delegate? cb_HexStr;
#pragma warning disable 0169
		static Delegate GetHexStrHandler ()
		{
			if (cb_HexStr == null)
				cb_HexStr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_HexStr);
			return cb_HexStr;
		}

		static IntPtr n_HexStr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The string returned by managed code becomes a new local Java string for the Java
			// caller.
			return global::Android.Runtime.JNIEnv.NewString (__this.HexStr ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("HexStr", "()Ljava/lang/String;", "GetHexStrHandler")]
		public virtual unsafe string? HexStr ()
		{
			// GetString reads the Java string into a managed string and frees the local reference;
			// a Java null comes back as null.
			return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("HexStr.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_PC;
#pragma warning disable 0169
		static Delegate GetPCHandler ()
		{
			if (cb_PC == null)
				cb_PC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PC);
			return cb_PC;
		}

		static IntPtr n_PC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Java receives a fresh copy of whatever PC returns in managed code.
			return global::Android.Runtime.JNIEnv.NewArray (__this.PC ());
		}
#pragma warning restore 0169

		[global::Android.Runtime.Register ("PC", "()[B", "GetPCHandler")]
		public virtual unsafe byte[] PC ()
		{
			// Copies the Java result into a managed byte[] through the same GetArray path as Epc
			// and CRC.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("PC.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Peer-member table shared by every TagData. It ties the Java class name to this type and
		/// backs each constructor and accessor call above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/TagData", typeof (TagData));
	}
}
