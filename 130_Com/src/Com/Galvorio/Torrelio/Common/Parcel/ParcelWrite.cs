/*
 * Lets managed code construct and call a Java class that is built from an Android Parcel and
 * offers one write method per value kind, and lets Java call back into managed overrides of those
 * methods. For each Java method there is a public virtual wrapper, a static n_ callback and a
 * static Get...Handler connector. The wrapper packs its arguments into a stack buffer and invokes
 * the Java method through the shared _members table. The callback is what Java enters when a
 * managed subclass overrides the method, and the connector builds its delegate once and caches it
 * in a cb_ field. Arrays and lists cross as JNI local references that each call releases, arrays
 * being copied back into the managed array first. The managed side imposes no order between calls:
 * BeginObjectHeader's int result and FinishObjectHeader's int argument simply pass through.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using Java.Lang;

namespace Com.Galvorio.Torrelio.Common.Parcel {

	/// <summary>
	/// Binds this managed type to the named Java class, so every method ID and field lookup below
	/// resolves against that class. DoNotGenerateAcw tells the Android build to produce no
	/// Java-side wrapper class for this type, because the Java class it names already exists.
	/// </summary>
	[Register ("com/galvorio/torrelio/common/parcel/ParcelWrite", DoNotGenerateAcw = true)]
	public class ParcelWrite : Java.Lang.Object {

		/// <summary>
		/// A C# const, so any caller built against it embeds 65262 directly; changing the value
		/// here reaches such callers only once they are rebuilt. The Register attribute links it to
		/// the Java member named b, and nothing in this class reads the constant.
		/// </summary>
		[Register ("b")]
		public const int ProtocolCode = 65262;

		/// <summary>
		/// Delegate caches, one per overridable Java method. Each stays null until its
		/// Get...Handler connector first runs, which creates the delegate and stores it here; the
		/// same instance is then reused. writeBooleanObject has two overloads, so it owns two
		/// distinct fields, and each field must pair with exactly one n_ callback.
		/// </summary>
		static System.Delegate cb_beginObjectHeader;
		static System.Delegate cb_finishObjectHeader_I;
		static System.Delegate cb_writeBigDecimal_ILjava_math_BigDecimal_Z;
		static System.Delegate cb_writeBigDecimalArray_IarrayLjava_math_BigDecimal_Z;
		static System.Delegate cb_writeBigInteger_ILjava_math_BigInteger_Z;
		static System.Delegate cb_writeBigIntegerArray_IarrayLjava_math_BigInteger_Z;
		static System.Delegate cb_writeBoolean_IZ;
		static System.Delegate cb_writeBooleanArray_IarrayZZ;
		static System.Delegate cb_writeBooleanList_ILjava_util_List_Z;
		static System.Delegate cb_writeBooleanObject_ILjava_lang_Boolean_;
		static System.Delegate cb_writeBooleanObject_ILjava_lang_Boolean_Z;
		static System.Delegate cb_writeBundle_ILandroid_os_Bundle_Z;
		static System.Delegate cb_writeByte_IB;
		static System.Delegate cb_writeByteArray_IarrayBZ;
		static System.Delegate cb_writeByteArrayArray_IarrayarrayBZ;
		static System.Delegate cb_writeByteArraySparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeChar_IC;
		static System.Delegate cb_writeCharArray_IarrayCZ;
		static System.Delegate cb_writeDouble_ID;
		static System.Delegate cb_writeDoubleArray_IarrayDZ;
		static System.Delegate cb_writeDoubleList_ILjava_util_List_Z;
		static System.Delegate cb_writeDoubleObject_ILjava_lang_Double_Z;
		static System.Delegate cb_writeDoubleSparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeFloat_IF;
		static System.Delegate cb_writeFloatArray_IarrayFZ;
		static System.Delegate cb_writeFloatList_ILjava_util_List_Z;
		static System.Delegate cb_writeFloatObject_ILjava_lang_Float_Z;
		static System.Delegate cb_writeFloatSparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeIBinder_ILandroid_os_IBinder_Z;
		static System.Delegate cb_writeIBinderArray_IarrayLandroid_os_IBinder_Z;
		static System.Delegate cb_writeIBinderList_ILjava_util_List_Z;
		static System.Delegate cb_writeIBinderSparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeInt_II;
		static System.Delegate cb_writeIntArray_IarrayIZ;
		static System.Delegate cb_writeIntegerList_ILjava_util_List_Z;
		static System.Delegate cb_writeIntegerObject_ILjava_lang_Integer_Z;
		static System.Delegate cb_writeList_ILjava_util_List_Z;
		static System.Delegate cb_writeLong_IJ;
		static System.Delegate cb_writeLongArray_IarrayJZ;
		static System.Delegate cb_writeLongList_ILjava_util_List_Z;
		static System.Delegate cb_writeLongObject_ILjava_lang_Long_Z;
		static System.Delegate cb_writeParcel_ILandroid_os_Parcel_Z;
		static System.Delegate cb_writeParcelArray_IarrayLandroid_os_Parcel_Z;
		static System.Delegate cb_writeParcelList_ILjava_util_List_Z;
		static System.Delegate cb_writeParcelSparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeParcelable_ILandroid_os_Parcelable_IZ;
		static System.Delegate cb_writeShort_IS;
		static System.Delegate cb_writeSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z;
		static System.Delegate cb_writeSparseIntArray_ILandroid_util_SparseIntArray_Z;
		static System.Delegate cb_writeSparseLongArray_ILandroid_util_SparseLongArray_Z;
		static System.Delegate cb_writeString_ILjava_lang_String_Z;
		static System.Delegate cb_writeStringArray_IarrayLjava_lang_String_Z;
		static System.Delegate cb_writeStringList_ILjava_util_List_Z;
		static System.Delegate cb_writeStringSparseArray_ILandroid_util_SparseArray_Z;
		static System.Delegate cb_writeTypedArray_IarrayLandroid_os_Parcelable_IZ;
		static System.Delegate cb_writeTypedList_ILjava_util_List_Z;
		static System.Delegate cb_writeTypedSparseArray_ILandroid_util_SparseArray_Z;

		/// <summary>
		/// Reads and writes a Java instance field directly through JNI on every access, with
		/// nothing cached on the managed side; the lookup uses the field name a and the JNI type
		/// descriptor for android.os.Parcel.
		/// </summary>
		[Register ("a")]
		public Android.OS.Parcel Parcel {
			get {
				// GetObjectValue returns a JNI local reference to the field's current value, or a
				// null reference when the Java field is null.
				var __v = _members.InstanceFields.GetObjectValue ("a.Landroid/os/Parcel;", this);
				// TransferLocalRef hands the local reference to GetObject, which releases it after
				// resolving the wrapper, so the getter leaks no local references across repeated
				// reads; a null field yields a null result.
				return Java.Lang.Object.GetObject<Android.OS.Parcel> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// A null value gives IntPtr.Zero, which stores Java null into the field. A
				// non-null value gets a fresh local reference that this setter owns and must free.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("a.Landroid/os/Parcel;", this, new JniObjectReference (native_value));
				} finally {
					// Runs even when SetValue throws, so the local reference created above is
					// always freed. JNI local references are a limited per-frame resource, and a
					// setter called in a loop would otherwise exhaust them.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		/// <summary>
		/// Handle of the Java class object that _members resolved; it is valid only as long as
		/// _members holds it, so callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when a Java object already exists and needs a managed wrapper, for example when a
		/// Java callback reaches an n_ method. transfer decides whether the wrapper takes over the
		/// given reference or leaves it with the caller.
		/// </summary>
		protected ParcelWrite (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates the Java object by calling its constructor with one Parcel argument. The base
		/// constructor is given IntPtr.Zero so that no handle exists yet and the steps below can
		/// create the object.
		/// </summary>
		[Register (".ctor", "(Landroid/os/Parcel;)V", "")]
		public unsafe ParcelWrite (Android.OS.Parcel p0) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle already exists when Java itself started the construction, as with a managed
			// subclass created from the Java side. Creating another Java object here would leave
			// two Java objects for one managed instance.
			if (Handle != IntPtr.Zero)
				return;
			try {
				// One slot because the JNI descriptor (Landroid/os/Parcel;)V takes exactly one
				// argument; the buffer lives on the stack and is freed when the constructor
				// returns.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is passed as a null JNI reference, so the Java constructor receives
				// null instead of the managed side throwing.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object) p0).Handle);
				// StartCreateInstance allocates the Java object, using the runtime type from
				// GetType so a managed subclass maps to its own Java class. SetHandle with
				// TransferLocalRef then makes this wrapper own that reference.
				// FinishCreateInstance runs the Java constructor only after the handle is set, so
				// Java-to-managed callbacks made during construction find this instance.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Parcel;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Parcel;)V", this, __args);
			} finally {
				// Keeps the managed Parcel wrapper reachable until the Java constructor has
				// returned. Without this, the wrapper could be finalized mid-call and release the
				// handle that was placed in __args.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Connector named by the third Register argument on BeginObjectHeader. The runtime asks
		/// for it when it registers a managed subclass that overrides the method, and the delegate
		/// it returns becomes the native implementation Java invokes.
		/// </summary>
		static System.Delegate GetBeginObjectHeaderHandler ()
		{
			if (cb_beginObjectHeader == null)
				cb_beginObjectHeader = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_BeginObjectHeader));
			return cb_beginObjectHeader;
		}

		/// <summary>
		/// Java enters here when an overriding subclass's beginObjectHeader runs. DoNotTransfer is
		/// used because the JNI caller owns native__this; GetObject returns the existing managed
		/// peer, so the virtual call reaches the override and its int result goes back to Java
		/// as-is.
		/// </summary>
		static int n_BeginObjectHeader (IntPtr jnienv, IntPtr native__this)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.BeginObjectHeader ();
		}

		[Register ("beginObjectHeader", "()I", "GetBeginObjectHeaderHandler")]
		public virtual unsafe int BeginObjectHeader ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("beginObjectHeader.()I", this, null);
		}

		static System.Delegate GetFinishObjectHeader_IHandler ()
		{
			if (cb_finishObjectHeader_I == null)
				cb_finishObjectHeader_I = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPI_V (n_FinishObjectHeader_I));
			return cb_finishObjectHeader_I;
		}

		/// <summary>
		/// Marshal shape PPI_V matches this signature: two pointers for the JNI environment and
		/// this, one int, and a void return.
		/// </summary>
		static void n_FinishObjectHeader_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.FinishObjectHeader (p0);
		}

		/// <summary>
		/// Forwards p0 to Java without inspecting it, so pairing it with the value
		/// BeginObjectHeader returned is the caller's responsibility.
		/// </summary>
		[Register ("finishObjectHeader", "(I)V", "GetFinishObjectHeader_IHandler")]
		public virtual unsafe void FinishObjectHeader (int p0)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("finishObjectHeader.(I)V", this, __args);
		}

		static System.Delegate GetWriteBigDecimal_ILjava_math_BigDecimal_ZHandler ()
		{
			if (cb_writeBigDecimal_ILjava_math_BigDecimal_Z == null)
				cb_writeBigDecimal_ILjava_math_BigDecimal_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBigDecimal_ILjava_math_BigDecimal_Z));
			return cb_writeBigDecimal_ILjava_math_BigDecimal_Z;
		}

		static void n_WriteBigDecimal_ILjava_math_BigDecimal_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// DoNotTransfer, because the incoming reference belongs to the Java caller; a null
			// reference yields a null BigDecimal for the override to handle.
			var p1 = Java.Lang.Object.GetObject<Java.Math.BigDecimal> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteBigDecimal (p0, p1, p2);
		}

		/// <summary>
		/// Wraps a method whose JNI descriptor (ILjava/math/BigDecimal;Z)V reads as int, a
		/// BigDecimal object, a boolean, and a void return. That order fixes the slot order in
		/// __args below.
		/// </summary>
		[Register ("writeBigDecimal", "(ILjava/math/BigDecimal;Z)V", "GetWriteBigDecimal_ILjava_math_BigDecimal_ZHandler")]
		public virtual unsafe void WriteBigDecimal (int p0, Java.Math.BigDecimal p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// The Java reference is taken from p1's existing handle without creating a new
				// one, so nothing has to be deleted afterwards; only p1's lifetime matters,
				// handled by the finally block.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBigDecimal.(ILjava/math/BigDecimal;Z)V", this, __args);
			} finally {
				// Without KeepAlive, p1 could become unreachable as soon as its handle is read,
				// and a finalizer could release that handle while Java is still using it.
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBigDecimalArray_IarrayLjava_math_BigDecimal_ZHandler ()
		{
			if (cb_writeBigDecimalArray_IarrayLjava_math_BigDecimal_Z == null)
				cb_writeBigDecimalArray_IarrayLjava_math_BigDecimal_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBigDecimalArray_IarrayLjava_math_BigDecimal_Z));
			return cb_writeBigDecimalArray_IarrayLjava_math_BigDecimal_Z;
		}

		/// <summary>
		/// Callback for an overridden writeBigDecimalArray. GetArray builds a managed array from
		/// the Java elements. After the override returns, the managed elements are copied back, so
		/// if the override replaces element 0 the Java caller's array holds the new element 0 too.
		/// </summary>
		static void n_WriteBigDecimalArray_IarrayLjava_math_BigDecimal_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = (Java.Math.BigDecimal[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Java.Math.BigDecimal));
			__this.WriteBigDecimalArray (p0, p1, p2);
			// Guarded because a null Java array gives a null managed array, and there is nothing
			// to copy back into.
			if (p1 != null)
				JNIEnv.CopyArray<Java.Math.BigDecimal> (p1, native_p1);
		}

		[Register ("writeBigDecimalArray", "(I[Ljava/math/BigDecimal;Z)V", "GetWriteBigDecimalArray_IarrayLjava_math_BigDecimal_ZHandler")]
		public virtual unsafe void WriteBigDecimalArray (int p0, Java.Math.BigDecimal[] p1, bool p2)
		{
			// Builds a new Java array from p1's elements and returns a local reference to it that
			// this method owns; a null p1 gives no Java array.
			IntPtr native_p1 = JNIEnv.NewArray<Java.Math.BigDecimal> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBigDecimalArray.(I[Ljava/math/BigDecimal;Z)V", this, __args);
			} finally {
				// The copy back has to run before DeleteLocalRef, since the handle is invalid once
				// deleted. It carries any element changes the Java method made into p1. With a
				// null p1 there is neither an array to copy into nor a reference to free.
				if (p1 != null) {
					JNIEnv.CopyArray<Java.Math.BigDecimal> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBigInteger_ILjava_math_BigInteger_ZHandler ()
		{
			if (cb_writeBigInteger_ILjava_math_BigInteger_Z == null)
				cb_writeBigInteger_ILjava_math_BigInteger_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBigInteger_ILjava_math_BigInteger_Z));
			return cb_writeBigInteger_ILjava_math_BigInteger_Z;
		}

		/// <summary>
		/// Same shape as the BigDecimal callback, with a BigInteger wrapper resolved from a
		/// reference the Java caller keeps owning.
		/// </summary>
		static void n_WriteBigInteger_ILjava_math_BigInteger_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Java.Math.BigInteger> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteBigInteger (p0, p1, p2);
		}

		/// <summary>
		/// Descriptor (ILjava/math/BigInteger;Z)V: int, BigInteger reference, boolean, void. Only
		/// the handle of p1 is borrowed, so the only cleanup is keeping p1 alive.
		/// </summary>
		[Register ("writeBigInteger", "(ILjava/math/BigInteger;Z)V", "GetWriteBigInteger_ILjava_math_BigInteger_ZHandler")]
		public virtual unsafe void WriteBigInteger (int p0, Java.Math.BigInteger p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBigInteger.(ILjava/math/BigInteger;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBigIntegerArray_IarrayLjava_math_BigInteger_ZHandler ()
		{
			if (cb_writeBigIntegerArray_IarrayLjava_math_BigInteger_Z == null)
				cb_writeBigIntegerArray_IarrayLjava_math_BigInteger_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBigIntegerArray_IarrayLjava_math_BigInteger_Z));
			return cb_writeBigIntegerArray_IarrayLjava_math_BigInteger_Z;
		}

		/// <summary>
		/// The copy-back step lets an override's element changes reach the Java caller's BigInteger
		/// array. It is skipped for a null array.
		/// </summary>
		static void n_WriteBigIntegerArray_IarrayLjava_math_BigInteger_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = (Java.Math.BigInteger[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Java.Math.BigInteger));
			__this.WriteBigIntegerArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray<Java.Math.BigInteger> (p1, native_p1);
		}

		[Register ("writeBigIntegerArray", "(I[Ljava/math/BigInteger;Z)V", "GetWriteBigIntegerArray_IarrayLjava_math_BigInteger_ZHandler")]
		public virtual unsafe void WriteBigIntegerArray (int p0, Java.Math.BigInteger[] p1, bool p2)
		{
			// For a three-element p1 the Java array also has three elements. In the finally block
			// those three are copied back into p1 before the local reference is freed, so p1
			// reflects whatever the Java side left in them.
			IntPtr native_p1 = JNIEnv.NewArray<Java.Math.BigInteger> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBigIntegerArray.(I[Ljava/math/BigInteger;Z)V", this, __args);
			} finally {
				if (p1 != null) {
					JNIEnv.CopyArray<Java.Math.BigInteger> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBoolean_IZHandler ()
		{
			// PPIZ_V: env and this pointers, an int, a bool, void. No reference argument exists,
			// so the callback needs no handle resolution beyond this.
			if (cb_writeBoolean_IZ == null)
				cb_writeBoolean_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIZ_V (n_WriteBoolean_IZ));
			return cb_writeBoolean_IZ;
		}

		static void n_WriteBoolean_IZ (IntPtr jnienv, IntPtr native__this, int p0, bool p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteBoolean (p0, p1);
		}

		[Register ("writeBoolean", "(IZ)V", "GetWriteBoolean_IZHandler")]
		public virtual unsafe void WriteBoolean (int p0, bool p1)
		{
			// Both values are primitives passed by value into the stack buffer, so there is
			// nothing to keep alive or release and no try/finally is needed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBoolean.(IZ)V", this, __args);
		}

		static System.Delegate GetWriteBooleanArray_IarrayZZHandler ()
		{
			// Although the payload is a bool array, the marshal shape is PPILZ_V because a Java
			// array arrives as a single object reference.
			if (cb_writeBooleanArray_IarrayZZ == null)
				cb_writeBooleanArray_IarrayZZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBooleanArray_IarrayZZ));
			return cb_writeBooleanArray_IarrayZZ;
		}

		static void n_WriteBooleanArray_IarrayZZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// typeof(bool) selects a bool[] result from the Java boolean[]; the cast fails only if
			// the element type and the cast disagree.
			var p1 = (bool[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (bool));
			__this.WriteBooleanArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		/// <summary>
		/// In the descriptor (I[ZZ)V, [Z means boolean[] and the following Z is the separate
		/// boolean p2. The two Zs are easy to misread as one argument.
		/// </summary>
		[Register ("writeBooleanArray", "(I[ZZ)V", "GetWriteBooleanArray_IarrayZZHandler")]
		public virtual unsafe void WriteBooleanArray (int p0, bool[] p1, bool p2)
		{
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBooleanArray.(I[ZZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies the Java boolean[] back into p1 element by element before the
					// reference is dropped, so a false the Java method wrote at index 2 appears in
					// p1[2] after the call returns.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBooleanList_ILjava_util_List_ZHandler ()
		{
			// Lists use the same PPILZ_V shape as arrays, because java.util.List arrives as one
			// reference.
			if (cb_writeBooleanList_ILjava_util_List_Z == null)
				cb_writeBooleanList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBooleanList_ILjava_util_List_Z));
			return cb_writeBooleanList_ILjava_util_List_Z;
		}

		static void n_WriteBooleanList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java list handle without taking ownership. Unlike the array
			// callbacks, no copy-back step follows, because the override works on the wrapper
			// directly.
			var p1 = JavaList<Java.Lang.Boolean>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteBooleanList (p0, p1, p2);
		}

		[Register ("writeBooleanList", "(ILjava/util/List;Z)V", "GetWriteBooleanList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteBooleanList (int p0, IList<Java.Lang.Boolean> p1, bool p2)
		{
			// Obtains a local JNI reference for the list that this method owns. Element type
			// Java.Lang.Boolean matches the boxed elements Java's List<Boolean> holds.
			IntPtr native_p1 = JavaList<Java.Lang.Boolean>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBooleanList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				// Freed without a null check, unlike the array methods; the list path relies on
				// DeleteLocalRef accepting the value produced for a null list. It runs before
				// KeepAlive so the Java reference is gone first.
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBooleanObject_ILjava_lang_Boolean_Handler ()
		{
			// This overload has no bool argument, so its shape is PPIL_V: env, this, int,
			// reference, void. Using the PPILZ_V type here would mismatch the Java signature.
			if (cb_writeBooleanObject_ILjava_lang_Boolean_ == null)
				cb_writeBooleanObject_ILjava_lang_Boolean_ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIL_V (n_WriteBooleanObject_ILjava_lang_Boolean_));
			return cb_writeBooleanObject_ILjava_lang_Boolean_;
		}

		static void n_WriteBooleanObject_ILjava_lang_Boolean_ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Boolean> (native_p1, JniHandleOwnership.DoNotTransfer);
			// Calls the two-argument overload. The Java method with descriptor
			// (ILjava/lang/Boolean;)V is distinct from the three-argument one, and each has its
			// own connector and cb_ field.
			__this.WriteBooleanObject (p0, p1);
		}

		[Register ("writeBooleanObject", "(ILjava/lang/Boolean;)V", "GetWriteBooleanObject_ILjava_lang_Boolean_Handler")]
		public virtual unsafe void WriteBooleanObject (int p0, Java.Lang.Boolean p1)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (p0);
				// A null Boolean becomes a null JNI reference, so Java receives null rather than
				// false; a caller that needs false must pass a Boolean wrapper holding false.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBooleanObject.(ILjava/lang/Boolean;)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBooleanObject_ILjava_lang_Boolean_ZHandler ()
		{
			// Separate cache for the three-argument writeBooleanObject overload; sharing
			// cb_writeBooleanObject_ILjava_lang_Boolean_ between the overloads would bind one Java
			// method to the other's callback.
			if (cb_writeBooleanObject_ILjava_lang_Boolean_Z == null)
				cb_writeBooleanObject_ILjava_lang_Boolean_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBooleanObject_ILjava_lang_Boolean_Z));
			return cb_writeBooleanObject_ILjava_lang_Boolean_Z;
		}

		static void n_WriteBooleanObject_ILjava_lang_Boolean_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Boolean> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteBooleanObject (p0, p1, p2);
		}

		/// <summary>
		/// The third parameter p2 is forwarded as a JNI boolean and is not interpreted on the
		/// managed side.
		/// </summary>
		[Register ("writeBooleanObject", "(ILjava/lang/Boolean;Z)V", "GetWriteBooleanObject_ILjava_lang_Boolean_ZHandler")]
		public virtual unsafe void WriteBooleanObject (int p0, Java.Lang.Boolean p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBooleanObject.(ILjava/lang/Boolean;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteBundle_ILandroid_os_Bundle_ZHandler ()
		{
			if (cb_writeBundle_ILandroid_os_Bundle_Z == null)
				cb_writeBundle_ILandroid_os_Bundle_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteBundle_ILandroid_os_Bundle_Z));
			return cb_writeBundle_ILandroid_os_Bundle_Z;
		}

		/// <summary>
		/// Callback for an overridden writeBundle. The Bundle wrapper is resolved without
		/// ownership, so the override must not dispose it in a way that deletes the caller's
		/// reference.
		/// </summary>
		static void n_WriteBundle_ILandroid_os_Bundle_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Android.OS.Bundle> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteBundle (p0, p1, p2);
		}

		[Register ("writeBundle", "(ILandroid/os/Bundle;Z)V", "GetWriteBundle_ILandroid_os_Bundle_ZHandler")]
		public virtual unsafe void WriteBundle (int p0, Android.OS.Bundle p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// The Bundle's own handle is passed, so Java sees the same Bundle object, not a
				// copy made here.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeBundle.(ILandroid/os/Bundle;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteByte_IBHandler ()
		{
			// PPIB_V: B is the Java byte, which maps to the signed C# sbyte, so values range from
			// -128 to 127.
			if (cb_writeByte_IB == null)
				cb_writeByte_IB = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIB_V (n_WriteByte_IB));
			return cb_writeByte_IB;
		}

		static void n_WriteByte_IB (IntPtr jnienv, IntPtr native__this, int p0, sbyte p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteByte (p0, p1);
		}

		/// <summary>
		/// Takes sbyte, not byte, because Java's byte is signed. A caller holding a byte such as
		/// 200 must convert it, and unchecked that gives -56, the same bit pattern Java receives.
		/// </summary>
		[Register ("writeByte", "(IB)V", "GetWriteByte_IBHandler")]
		public virtual unsafe void WriteByte (int p0, sbyte p1)
		{
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeByte.(IB)V", this, __args);
		}

		static System.Delegate GetWriteByteArray_IarrayBZHandler ()
		{
			if (cb_writeByteArray_IarrayBZ == null)
				cb_writeByteArray_IarrayBZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteByteArray_IarrayBZ));
			return cb_writeByteArray_IarrayBZ;
		}

		static void n_WriteByteArray_IarrayBZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java byte[] maps here to C# byte[] (unsigned) even though single bytes use sbyte;
			// the bit patterns are the same, so a Java -1 shows up as 255.
			var p1 = (byte[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.WriteByteArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeByteArray", "(I[BZ)V", "GetWriteByteArray_IarrayBZHandler")]
		public virtual unsafe void WriteByteArray (int p0, byte[] p1, bool p2)
		{
			// Builds a Java byte[] of the same length as p1; a null p1 produces no array and skips
			// the copy-back and release below.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeByteArray.(I[BZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copying back matters if the Java method changes bytes in place; for example,
					// a zeroed index 0 shows up as p1[0] == 0 after return.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteByteArrayArray_IarrayarrayBZHandler ()
		{
			if (cb_writeByteArrayArray_IarrayarrayBZ == null)
				cb_writeByteArrayArray_IarrayarrayBZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteByteArrayArray_IarrayarrayBZ));
			return cb_writeByteArrayArray_IarrayarrayBZ;
		}

		static void n_WriteByteArrayArray_IarrayarrayBZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A Java byte[][] becomes a managed array of byte arrays. Each inner array is its own
			// Java object, so the element type passed is byte[].
			var p1 = (byte[][]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (byte[]));
			__this.WriteByteArrayArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray<byte[]> (p1, native_p1);
		}

		[Register ("writeByteArrayArray", "(I[[BZ)V", "GetWriteByteArrayArray_IarrayarrayBZHandler")]
		public virtual unsafe void WriteByteArrayArray (int p0, byte[][] p1, bool p2)
		{
			// Builds an outer Java array whose elements are Java byte arrays built from p1's inner
			// arrays; the single local reference returned covers only the outer array.
			IntPtr native_p1 = JNIEnv.NewArray<byte[]> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeByteArrayArray.(I[[BZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies the outer array back into p1 before releasing the reference, so inner
					// arrays the Java side replaced show up in p1.
					JNIEnv.CopyArray<byte[]> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteByteArraySparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeByteArraySparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeByteArraySparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteByteArraySparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeByteArraySparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteByteArraySparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The SparseArray arrives as the non-generic wrapper; the element kind named in the
			// method is not checked on the managed side.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteByteArraySparseArray (p0, p1, p2);
		}

		[Register ("writeByteArraySparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteByteArraySparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteByteArraySparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passes the existing SparseArray handle, or null, with no conversion of its
				// contents; elements of the wrong kind surface only in Java.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeByteArraySparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteChar_ICHandler ()
		{
			// PPIC_V: C is the Java char, a 16-bit UTF-16 unit, which matches C#'s char exactly.
			if (cb_writeChar_IC == null)
				cb_writeChar_IC = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIC_V (n_WriteChar_IC));
			return cb_writeChar_IC;
		}

		static void n_WriteChar_IC (IntPtr jnienv, IntPtr native__this, int p0, char p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteChar (p0, p1);
		}

		[Register ("writeChar", "(IC)V", "GetWriteChar_ICHandler")]
		public virtual unsafe void WriteChar (int p0, char p1)
		{
			// A char outside the Basic Multilingual Plane cannot fit in one call; surrogate halves
			// travel as separate 16-bit units.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeChar.(IC)V", this, __args);
		}

		static System.Delegate GetWriteCharArray_IarrayCZHandler ()
		{
			if (cb_writeCharArray_IarrayCZ == null)
				cb_writeCharArray_IarrayCZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteCharArray_IarrayCZ));
			return cb_writeCharArray_IarrayCZ;
		}

		static void n_WriteCharArray_IarrayCZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// typeof(char) makes GetArray produce a char[] from the Java char[]; both sides use
			// UTF-16 units, so lengths match one for one.
			var p1 = (char[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (char));
			__this.WriteCharArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeCharArray", "(I[CZ)V", "GetWriteCharArray_IarrayCZHandler")]
		public virtual unsafe void WriteCharArray (int p0, char[] p1, bool p2)
		{
			// The Java char[] has the same length as p1; in descriptor (I[CZ)V, [C is that array
			// and Z is p2.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeCharArray.(I[CZ)V", this, __args);
			} finally {
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteDouble_IDHandler ()
		{
			// PPID_V: D is the 64-bit Java double, passed by value in the buffer slot.
			if (cb_writeDouble_ID == null)
				cb_writeDouble_ID = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPID_V (n_WriteDouble_ID));
			return cb_writeDouble_ID;
		}

		static void n_WriteDouble_ID (IntPtr jnienv, IntPtr native__this, int p0, double p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteDouble (p0, p1);
		}

		[Register ("writeDouble", "(ID)V", "GetWriteDouble_IDHandler")]
		public virtual unsafe void WriteDouble (int p0, double p1)
		{
			// Double NaN and infinities cross unchanged, since both runtimes use IEEE 754 doubles.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeDouble.(ID)V", this, __args);
		}

		static System.Delegate GetWriteDoubleArray_IarrayDZHandler ()
		{
			if (cb_writeDoubleArray_IarrayDZ == null)
				cb_writeDoubleArray_IarrayDZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteDoubleArray_IarrayDZ));
			return cb_writeDoubleArray_IarrayDZ;
		}

		static void n_WriteDoubleArray_IarrayDZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a double[] from the Java double[]; the copy back below covers the case
			// where the override rewrites values.
			var p1 = (double[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (double));
			__this.WriteDoubleArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeDoubleArray", "(I[DZ)V", "GetWriteDoubleArray_IarrayDZHandler")]
		public virtual unsafe void WriteDoubleArray (int p0, double[] p1, bool p2)
		{
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeDoubleArray.(I[DZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies the Java doubles back into p1 before the local reference is freed; if
					// the Java method sorted the array in place, p1 ends up sorted too.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteDoubleList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeDoubleList_ILjava_util_List_Z == null)
				cb_writeDoubleList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteDoubleList_ILjava_util_List_Z));
			return cb_writeDoubleList_ILjava_util_List_Z;
		}

		static void n_WriteDoubleList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Java List<Double> elements arrive as boxed Java.Lang.Double wrappers, not as C#
			// double, so the override has to unbox each element itself.
			var p1 = JavaList<Java.Lang.Double>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteDoubleList (p0, p1, p2);
		}

		[Register ("writeDoubleList", "(ILjava/util/List;Z)V", "GetWriteDoubleList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteDoubleList (int p0, IList<Java.Lang.Double> p1, bool p2)
		{
			// Elements must be Java.Lang.Double wrappers. A managed double has to be boxed into
			// one before it goes into the list.
			IntPtr native_p1 = JavaList<Java.Lang.Double>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeDoubleList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteDoubleObject_ILjava_lang_Double_ZHandler ()
		{
			if (cb_writeDoubleObject_ILjava_lang_Double_Z == null)
				cb_writeDoubleObject_ILjava_lang_Double_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteDoubleObject_ILjava_lang_Double_Z));
			return cb_writeDoubleObject_ILjava_lang_Double_Z;
		}

		static void n_WriteDoubleObject_ILjava_lang_Double_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			// Resolved without ownership; a null reference gives a null Java.Lang.Double, which is
			// how a missing value reaches the override.
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Double> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteDoubleObject (p0, p1, p2);
		}

		[Register ("writeDoubleObject", "(ILjava/lang/Double;Z)V", "GetWriteDoubleObject_ILjava_lang_Double_ZHandler")]
		public virtual unsafe void WriteDoubleObject (int p0, Java.Lang.Double p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// A null p1 is sent as Java null, which differs from sending 0.0 or NaN.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeDoubleObject.(ILjava/lang/Double;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteDoubleSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeDoubleSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeDoubleSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteDoubleSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeDoubleSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteDoubleSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Like the other sparse-array callbacks, only a non-generic SparseArray wrapper is
			// produced; the override must cast the values it reads.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteDoubleSparseArray (p0, p1, p2);
		}

		[Register ("writeDoubleSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteDoubleSparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteDoubleSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				// The SparseArray is passed by handle only, with nothing converted; double values
				// must already be boxed inside it.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeDoubleSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteFloat_IFHandler ()
		{
			// PPIF_V: F is the 32-bit Java float.
			if (cb_writeFloat_IF == null)
				cb_writeFloat_IF = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIF_V (n_WriteFloat_IF));
			return cb_writeFloat_IF;
		}

		static void n_WriteFloat_IF (IntPtr jnienv, IntPtr native__this, int p0, float p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteFloat (p0, p1);
		}

		[Register ("writeFloat", "(IF)V", "GetWriteFloat_IFHandler")]
		public virtual unsafe void WriteFloat (int p0, float p1)
		{
			// A float is passed as its 32-bit value with no widening to double, so precision on
			// the Java side matches the managed value.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeFloat.(IF)V", this, __args);
		}

		static System.Delegate GetWriteFloatArray_IarrayFZHandler ()
		{
			if (cb_writeFloatArray_IarrayFZ == null)
				cb_writeFloatArray_IarrayFZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteFloatArray_IarrayFZ));
			return cb_writeFloatArray_IarrayFZ;
		}

		static void n_WriteFloatArray_IarrayFZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a float[] with one element per Java float.
			var p1 = (float[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (float));
			__this.WriteFloatArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeFloatArray", "(I[FZ)V", "GetWriteFloatArray_IarrayFZHandler")]
		public virtual unsafe void WriteFloatArray (int p0, float[] p1, bool p2)
		{
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeFloatArray.(I[FZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Brings the Java float contents back into p1 before freeing the reference,
					// the same ordering rule as the other arrays.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteFloatList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeFloatList_ILjava_util_List_Z == null)
				cb_writeFloatList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteFloatList_ILjava_util_List_Z));
			return cb_writeFloatList_ILjava_util_List_Z;
		}

		static void n_WriteFloatList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Elements are Java.Lang.Float wrappers; a Java null element comes through as a null
			// entry, not 0f.
			var p1 = JavaList<Java.Lang.Float>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteFloatList (p0, p1, p2);
		}

		[Register ("writeFloatList", "(ILjava/util/List;Z)V", "GetWriteFloatList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteFloatList (int p0, IList<Java.Lang.Float> p1, bool p2)
		{
			// The local reference made here is freed in the finally block whether or not the Java
			// call throws.
			IntPtr native_p1 = JavaList<Java.Lang.Float>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeFloatList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteFloatObject_ILjava_lang_Float_ZHandler ()
		{
			if (cb_writeFloatObject_ILjava_lang_Float_Z == null)
				cb_writeFloatObject_ILjava_lang_Float_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteFloatObject_ILjava_lang_Float_Z));
			return cb_writeFloatObject_ILjava_lang_Float_Z;
		}

		static void n_WriteFloatObject_ILjava_lang_Float_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Null stays null across the boundary, so the override can tell an absent value from
			// 0f.
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Float> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteFloatObject (p0, p1, p2);
		}

		[Register ("writeFloatObject", "(ILjava/lang/Float;Z)V", "GetWriteFloatObject_ILjava_lang_Float_ZHandler")]
		public virtual unsafe void WriteFloatObject (int p0, Java.Lang.Float p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passing a Java.Lang.Float wrapper with value 1.5 sends that same Java object;
				// nothing is boxed or copied here.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeFloatObject.(ILjava/lang/Float;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteFloatSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeFloatSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeFloatSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteFloatSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeFloatSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteFloatSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Non-generic SparseArray wrapper again; the float kind in the method name is not
			// enforced here.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteFloatSparseArray (p0, p1, p2);
		}

		[Register ("writeFloatSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteFloatSparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteFloatSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				// The handle is sent unchanged, and the finally block keeps p1 alive across the
				// call.
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeFloatSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIBinder_ILandroid_os_IBinder_ZHandler ()
		{
			if (cb_writeIBinder_ILandroid_os_IBinder_Z == null)
				cb_writeIBinder_ILandroid_os_IBinder_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIBinder_ILandroid_os_IBinder_Z));
			return cb_writeIBinder_ILandroid_os_IBinder_Z;
		}

		static void n_WriteIBinder_ILandroid_os_IBinder_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// GetObject on the interface type IBinder resolves the managed peer, or wraps the Java
			// binder, without taking ownership.
			var p1 = Java.Lang.Object.GetObject<Android.OS.IBinder> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteIBinder (p0, p1, p2);
		}

		[Register ("writeIBinder", "(ILandroid/os/IBinder;Z)V", "GetWriteIBinder_ILandroid_os_IBinder_ZHandler")]
		public virtual unsafe void WriteIBinder (int p0, Android.OS.IBinder p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// p1 is an interface, so the explicit cast to Java.Lang.Object throws
				// InvalidCastException, before any JNI call, for an implementation that is not a
				// Java object wrapper.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIBinder.(ILandroid/os/IBinder;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIBinderArray_IarrayLandroid_os_IBinder_ZHandler ()
		{
			if (cb_writeIBinderArray_IarrayLandroid_os_IBinder_Z == null)
				cb_writeIBinderArray_IarrayLandroid_os_IBinder_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIBinderArray_IarrayLandroid_os_IBinder_Z));
			return cb_writeIBinderArray_IarrayLandroid_os_IBinder_Z;
		}

		static void n_WriteIBinderArray_IarrayLandroid_os_IBinder_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces an IBinder[] whose elements wrap the Java binders; null elements stay null.
			var p1 = (Android.OS.IBinder[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Android.OS.IBinder));
			__this.WriteIBinderArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray<Android.OS.IBinder> (p1, native_p1);
		}

		[Register ("writeIBinderArray", "(I[Landroid/os/IBinder;Z)V", "GetWriteIBinderArray_IarrayLandroid_os_IBinder_ZHandler")]
		public virtual unsafe void WriteIBinderArray (int p0, Android.OS.IBinder[] p1, bool p2)
		{
			// Each element of p1 must be backed by a Java object for NewArray to place it into the
			// Java IBinder[].
			IntPtr native_p1 = JNIEnv.NewArray<Android.OS.IBinder> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIBinderArray.(I[Landroid/os/IBinder;Z)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies any element replacements back into p1 before releasing the Java array
					// reference.
					JNIEnv.CopyArray<Android.OS.IBinder> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIBinderList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeIBinderList_ILjava_util_List_Z == null)
				cb_writeIBinderList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIBinderList_ILjava_util_List_Z));
			return cb_writeIBinderList_ILjava_util_List_Z;
		}

		static void n_WriteIBinderList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java list of binders; its elements are resolved as IBinder when the
			// override reads them.
			var p1 = JavaList<Android.OS.IBinder>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteIBinderList (p0, p1, p2);
		}

		[Register ("writeIBinderList", "(ILjava/util/List;Z)V", "GetWriteIBinderList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteIBinderList (int p0, IList<Android.OS.IBinder> p1, bool p2)
		{
			// A null p1 yields a null list reference on the Java side; the finally block still
			// calls DeleteLocalRef on the value produced.
			IntPtr native_p1 = JavaList<Android.OS.IBinder>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIBinderList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIBinderSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeIBinderSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeIBinderSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIBinderSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeIBinderSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteIBinderSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The sparse array of binders arrives untyped; its values need casting to IBinder.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteIBinderSparseArray (p0, p1, p2);
		}

		[Register ("writeIBinderSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteIBinderSparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteIBinderSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Only the SparseArray handle crosses; the binders inside it are not touched on
				// the managed side.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIBinderSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteInt_IIHandler ()
		{
			// PPII_V: two ints after the env and this pointers, the simplest shape in this class.
			if (cb_writeInt_II == null)
				cb_writeInt_II = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPII_V (n_WriteInt_II));
			return cb_writeInt_II;
		}

		static void n_WriteInt_II (IntPtr jnienv, IntPtr native__this, int p0, int p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteInt (p0, p1);
		}

		[Register ("writeInt", "(II)V", "GetWriteInt_IIHandler")]
		public virtual unsafe void WriteInt (int p0, int p1)
		{
			// Both ints travel by value; negative values and int.MinValue cross unchanged since
			// Java int is also 32-bit signed.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeInt.(II)V", this, __args);
		}

		static System.Delegate GetWriteIntArray_IarrayIZHandler ()
		{
			if (cb_writeIntArray_IarrayIZ == null)
				cb_writeIntArray_IarrayIZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIntArray_IarrayIZ));
			return cb_writeIntArray_IarrayIZ;
		}

		static void n_WriteIntArray_IarrayIZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// typeof(int) makes GetArray produce an int[]; the copy back after the override keeps
			// both sides in step.
			var p1 = (int[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (int));
			__this.WriteIntArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeIntArray", "(I[IZ)V", "GetWriteIntArray_IarrayIZHandler")]
		public virtual unsafe void WriteIntArray (int p0, int[] p1, bool p2)
		{
			// An empty p1 gives an empty Java int[], which differs from the null case: the empty
			// array is still copied back and released.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIntArray.(I[IZ)V", this, __args);
			} finally {
				if (p1 != null) {
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIntegerList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeIntegerList_ILjava_util_List_Z == null)
				cb_writeIntegerList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIntegerList_ILjava_util_List_Z));
			return cb_writeIntegerList_ILjava_util_List_Z;
		}

		static void n_WriteIntegerList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Elements arrive as Java.Lang.Integer wrappers; null entries stay null instead of
			// becoming 0.
			var p1 = JavaList<Java.Lang.Integer>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteIntegerList (p0, p1, p2);
		}

		[Register ("writeIntegerList", "(ILjava/util/List;Z)V", "GetWriteIntegerList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteIntegerList (int p0, IList<Java.Lang.Integer> p1, bool p2)
		{
			// Elements must be Java.Lang.Integer instances; a list of C# int values has to be
			// boxed into Java integers first.
			IntPtr native_p1 = JavaList<Java.Lang.Integer>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIntegerList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteIntegerObject_ILjava_lang_Integer_ZHandler ()
		{
			if (cb_writeIntegerObject_ILjava_lang_Integer_Z == null)
				cb_writeIntegerObject_ILjava_lang_Integer_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteIntegerObject_ILjava_lang_Integer_Z));
			return cb_writeIntegerObject_ILjava_lang_Integer_Z;
		}

		static void n_WriteIntegerObject_ILjava_lang_Integer_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// A null reference gives a null Integer, distinct from an Integer holding 0.
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Integer> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteIntegerObject (p0, p1, p2);
		}

		[Register ("writeIntegerObject", "(ILjava/lang/Integer;Z)V", "GetWriteIntegerObject_ILjava_lang_Integer_ZHandler")]
		public virtual unsafe void WriteIntegerObject (int p0, Java.Lang.Integer p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passing null here sends Java null; the int p0 and bool p2 go by value alongside
				// it.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeIntegerObject.(ILjava/lang/Integer;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteList_ILjava_util_List_ZHandler ()
		{
			// The untyped writeList uses the same PPILZ_V shape as the typed list methods.
			if (cb_writeList_ILjava_util_List_Z == null)
				cb_writeList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteList_ILjava_util_List_Z));
			return cb_writeList_ILjava_util_List_Z;
		}

		static void n_WriteList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Uses the non-generic JavaList because the Java side declares a raw List, so elements
			// reach the override as plain objects.
			var p1 = JavaList.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteList (p0, p1, p2);
		}

		[Register ("writeList", "(ILjava/util/List;Z)V", "GetWriteList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteList (int p0, System.Collections.IList p1, bool p2)
		{
			// Accepts any non-generic IList. Its elements must be convertible to Java objects for
			// the reference to be built; mixed element kinds are allowed as far as this side is
			// concerned.
			IntPtr native_p1 = JavaList.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteLong_IJHandler ()
		{
			// PPIJ_V: J is the JNI letter for the 64-bit Java long.
			if (cb_writeLong_IJ == null)
				cb_writeLong_IJ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIJ_V (n_WriteLong_IJ));
			return cb_writeLong_IJ;
		}

		static void n_WriteLong_IJ (IntPtr jnienv, IntPtr native__this, int p0, long p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteLong (p0, p1);
		}

		[Register ("writeLong", "(IJ)V", "GetWriteLong_IJHandler")]
		public virtual unsafe void WriteLong (int p0, long p1)
		{
			// A 64-bit long travels in a single buffer slot; values such as long.MaxValue cross
			// unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeLong.(IJ)V", this, __args);
		}

		static System.Delegate GetWriteLongArray_IarrayJZHandler ()
		{
			if (cb_writeLongArray_IarrayJZ == null)
				cb_writeLongArray_IarrayJZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteLongArray_IarrayJZ));
			return cb_writeLongArray_IarrayJZ;
		}

		static void n_WriteLongArray_IarrayJZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a long[]; the letter J in the descriptor (I[JZ)V marks the long element
			// type.
			var p1 = (long[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (long));
			__this.WriteLongArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeLongArray", "(I[JZ)V", "GetWriteLongArray_IarrayJZHandler")]
		public virtual unsafe void WriteLongArray (int p0, long[] p1, bool p2)
		{
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeLongArray.(I[JZ)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies the Java long contents back into p1 first, then frees the reference,
					// so deleting cannot invalidate the handle before the copy.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteLongList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeLongList_ILjava_util_List_Z == null)
				cb_writeLongList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteLongList_ILjava_util_List_Z));
			return cb_writeLongList_ILjava_util_List_Z;
		}

		static void n_WriteLongList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Elements arrive boxed as Java.Lang.Long; unboxing is left to the override.
			var p1 = JavaList<Java.Lang.Long>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteLongList (p0, p1, p2);
		}

		[Register ("writeLongList", "(ILjava/util/List;Z)V", "GetWriteLongList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteLongList (int p0, IList<Java.Lang.Long> p1, bool p2)
		{
			// A list of Java.Lang.Long wrappers is required, and the local reference created for
			// it is freed in the finally block.
			IntPtr native_p1 = JavaList<Java.Lang.Long>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeLongList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteLongObject_ILjava_lang_Long_ZHandler ()
		{
			if (cb_writeLongObject_ILjava_lang_Long_Z == null)
				cb_writeLongObject_ILjava_lang_Long_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteLongObject_ILjava_lang_Long_Z));
			return cb_writeLongObject_ILjava_lang_Long_Z;
		}

		static void n_WriteLongObject_ILjava_lang_Long_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolved without ownership from the caller's reference; null maps to null.
			var p1 = Java.Lang.Object.GetObject<Java.Lang.Long> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteLongObject (p0, p1, p2);
		}

		[Register ("writeLongObject", "(ILjava/lang/Long;Z)V", "GetWriteLongObject_ILjava_lang_Long_ZHandler")]
		public virtual unsafe void WriteLongObject (int p0, Java.Lang.Long p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// The same handle-or-null rule as the other boxed writes; a null p1 sends Java
				// null, not 0L.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeLongObject.(ILjava/lang/Long;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteParcel_ILandroid_os_Parcel_ZHandler ()
		{
			if (cb_writeParcel_ILandroid_os_Parcel_Z == null)
				cb_writeParcel_ILandroid_os_Parcel_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteParcel_ILandroid_os_Parcel_Z));
			return cb_writeParcel_ILandroid_os_Parcel_Z;
		}

		static void n_WriteParcel_ILandroid_os_Parcel_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The incoming Parcel is wrapped without ownership, so the Java caller keeps control
			// of its lifetime.
			var p1 = Java.Lang.Object.GetObject<Android.OS.Parcel> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteParcel (p0, p1, p2);
		}

		[Register ("writeParcel", "(ILandroid/os/Parcel;Z)V", "GetWriteParcel_ILandroid_os_Parcel_ZHandler")]
		public virtual unsafe void WriteParcel (int p0, Android.OS.Parcel p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passes the Parcel argument's handle, a separate object from the one held in the
				// Parcel property unless the caller passes that same object.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeParcel.(ILandroid/os/Parcel;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteParcelArray_IarrayLandroid_os_Parcel_ZHandler ()
		{
			if (cb_writeParcelArray_IarrayLandroid_os_Parcel_Z == null)
				cb_writeParcelArray_IarrayLandroid_os_Parcel_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteParcelArray_IarrayLandroid_os_Parcel_Z));
			return cb_writeParcelArray_IarrayLandroid_os_Parcel_Z;
		}

		static void n_WriteParcelArray_IarrayLandroid_os_Parcel_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a Parcel[] whose elements wrap the Java parcels.
			var p1 = (Android.OS.Parcel[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Android.OS.Parcel));
			__this.WriteParcelArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray<Android.OS.Parcel> (p1, native_p1);
		}

		[Register ("writeParcelArray", "(I[Landroid/os/Parcel;Z)V", "GetWriteParcelArray_IarrayLandroid_os_Parcel_ZHandler")]
		public virtual unsafe void WriteParcelArray (int p0, Android.OS.Parcel[] p1, bool p2)
		{
			// Builds a Java Parcel[] from p1; it is freed only in the non-null branch of the
			// finally block, since a null p1 creates none.
			IntPtr native_p1 = JNIEnv.NewArray<Android.OS.Parcel> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeParcelArray.(I[Landroid/os/Parcel;Z)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies the elements back into p1 so replacements made on the Java side show
					// up in the managed array.
					JNIEnv.CopyArray<Android.OS.Parcel> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteParcelList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeParcelList_ILjava_util_List_Z == null)
				cb_writeParcelList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteParcelList_ILjava_util_List_Z));
			return cb_writeParcelList_ILjava_util_List_Z;
		}

		static void n_WriteParcelList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the list of parcels without taking ownership of the list reference.
			var p1 = JavaList<Android.OS.Parcel>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteParcelList (p0, p1, p2);
		}

		[Register ("writeParcelList", "(ILjava/util/List;Z)V", "GetWriteParcelList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteParcelList (int p0, IList<Android.OS.Parcel> p1, bool p2)
		{
			// Element type Android.OS.Parcel matches what the Java list is expected to hold; the
			// reference made here is this method's to free.
			IntPtr native_p1 = JavaList<Android.OS.Parcel>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeParcelList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteParcelSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeParcelSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeParcelSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteParcelSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeParcelSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteParcelSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Untyped SparseArray wrapper; values must be cast to Parcel when read.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteParcelSparseArray (p0, p1, p2);
		}

		[Register ("writeParcelSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteParcelSparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteParcelSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Sends the handle or null; the parcels inside the sparse array are left as they
				// are.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeParcelSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteParcelable_ILandroid_os_Parcelable_IZHandler ()
		{
			// PPILIZ_V: env, this, int, reference, a second int, bool, void, matching the
			// four-argument n_ method below.
			if (cb_writeParcelable_ILandroid_os_Parcelable_IZ == null)
				cb_writeParcelable_ILandroid_os_Parcelable_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILIZ_V (n_WriteParcelable_ILandroid_os_Parcelable_IZ));
			return cb_writeParcelable_ILandroid_os_Parcelable_IZ;
		}

		static void n_WriteParcelable_ILandroid_os_Parcelable_IZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, int p2, bool p3)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the IParcelable interface wrapper for the incoming reference without taking
			// ownership of it.
			var p1 = Java.Lang.Object.GetObject<Android.OS.IParcelable> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteParcelable (p0, p1, p2, p3);
		}

		/// <summary>
		/// Descriptor (ILandroid/os/Parcelable;IZ)V has four arguments, so the buffer below needs
		/// four slots, in the order int, reference, int, boolean.
		/// </summary>
		[Register ("writeParcelable", "(ILandroid/os/Parcelable;IZ)V", "GetWriteParcelable_ILandroid_os_Parcelable_IZHandler")]
		public virtual unsafe void WriteParcelable (int p0, Android.OS.IParcelable p1, int p2, bool p3)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				// IParcelable is an interface, so an implementation that is not a Java.Lang.Object
				// subclass makes the cast throw InvalidCastException before the Java call.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeParcelable.(ILandroid/os/Parcelable;IZ)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteShort_ISHandler ()
		{
			// PPIS_V: S is the 16-bit Java short.
			if (cb_writeShort_IS == null)
				cb_writeShort_IS = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPIS_V (n_WriteShort_IS));
			return cb_writeShort_IS;
		}

		static void n_WriteShort_IS (IntPtr jnienv, IntPtr native__this, int p0, short p1)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.WriteShort (p0, p1);
		}

		[Register ("writeShort", "(IS)V", "GetWriteShort_ISHandler")]
		public virtual unsafe void WriteShort (int p0, short p1)
		{
			// Java short and C# short are both 16-bit signed, so the range -32768 to 32767 crosses
			// unchanged.
			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			_members.InstanceMethods.InvokeVirtualVoidMethod ("writeShort.(IS)V", this, __args);
		}

		static System.Delegate GetWriteSparseBooleanArray_ILandroid_util_SparseBooleanArray_ZHandler ()
		{
			if (cb_writeSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z == null)
				cb_writeSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z));
			return cb_writeSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z;
		}

		static void n_WriteSparseBooleanArray_ILandroid_util_SparseBooleanArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Here the specific SparseBooleanArray wrapper type is used, not the untyped
			// SparseArray, because Java declares that concrete class.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseBooleanArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteSparseBooleanArray (p0, p1, p2);
		}

		[Register ("writeSparseBooleanArray", "(ILandroid/util/SparseBooleanArray;Z)V", "GetWriteSparseBooleanArray_ILandroid_util_SparseBooleanArray_ZHandler")]
		public virtual unsafe void WriteSparseBooleanArray (int p0, Android.Util.SparseBooleanArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passes the SparseBooleanArray handle unchanged; null becomes a Java null.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeSparseBooleanArray.(ILandroid/util/SparseBooleanArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteSparseIntArray_ILandroid_util_SparseIntArray_ZHandler ()
		{
			if (cb_writeSparseIntArray_ILandroid_util_SparseIntArray_Z == null)
				cb_writeSparseIntArray_ILandroid_util_SparseIntArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteSparseIntArray_ILandroid_util_SparseIntArray_Z));
			return cb_writeSparseIntArray_ILandroid_util_SparseIntArray_Z;
		}

		static void n_WriteSparseIntArray_ILandroid_util_SparseIntArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolved as a SparseIntArray wrapper, typed to match the Java parameter.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseIntArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteSparseIntArray (p0, p1, p2);
		}

		[Register ("writeSparseIntArray", "(ILandroid/util/SparseIntArray;Z)V", "GetWriteSparseIntArray_ILandroid_util_SparseIntArray_ZHandler")]
		public virtual unsafe void WriteSparseIntArray (int p0, Android.Util.SparseIntArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Only the handle crosses, so int entries in the sparse array are not converted on
				// the managed side.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeSparseIntArray.(ILandroid/util/SparseIntArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteSparseLongArray_ILandroid_util_SparseLongArray_ZHandler ()
		{
			if (cb_writeSparseLongArray_ILandroid_util_SparseLongArray_Z == null)
				cb_writeSparseLongArray_ILandroid_util_SparseLongArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteSparseLongArray_ILandroid_util_SparseLongArray_Z));
			return cb_writeSparseLongArray_ILandroid_util_SparseLongArray_Z;
		}

		static void n_WriteSparseLongArray_ILandroid_util_SparseLongArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolved as a SparseLongArray wrapper, matching the Java parameter class.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseLongArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteSparseLongArray (p0, p1, p2);
		}

		[Register ("writeSparseLongArray", "(ILandroid/util/SparseLongArray;Z)V", "GetWriteSparseLongArray_ILandroid_util_SparseLongArray_ZHandler")]
		public virtual unsafe void WriteSparseLongArray (int p0, Android.Util.SparseLongArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Handle or null, kept alive across the call by the finally block.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeSparseLongArray.(ILandroid/util/SparseLongArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteString_ILjava_lang_String_ZHandler ()
		{
			if (cb_writeString_ILjava_lang_String_Z == null)
				cb_writeString_ILjava_lang_String_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteString_ILjava_lang_String_Z));
			return cb_writeString_ILjava_lang_String_Z;
		}

		static void n_WriteString_ILjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Converts the Java string into a managed string; a null reference becomes a null
			// string for the override.
			var p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteString (p0, p1, p2);
		}

		[Register ("writeString", "(ILjava/lang/String;Z)V", "GetWriteString_ILjava_lang_String_ZHandler")]
		public virtual unsafe void WriteString (int p0, string p1, bool p2)
		{
			// Creates a new Java string from p1 and returns a local reference this method owns; p1
			// itself is not needed afterwards, which is why this method has no GC.KeepAlive.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeString.(ILjava/lang/String;Z)V", this, __args);
			} finally {
				// Frees the local string reference whether or not the call throws. Repeated calls
				// would otherwise pile up local references in the same JNI frame.
				JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		static System.Delegate GetWriteStringArray_IarrayLjava_lang_String_ZHandler ()
		{
			if (cb_writeStringArray_IarrayLjava_lang_String_Z == null)
				cb_writeStringArray_IarrayLjava_lang_String_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteStringArray_IarrayLjava_lang_String_Z));
			return cb_writeStringArray_IarrayLjava_lang_String_Z;
		}

		static void n_WriteStringArray_IarrayLjava_lang_String_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Produces a string[]; each Java string element is converted to a managed string, and
			// null elements stay null.
			var p1 = (string[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (string));
			__this.WriteStringArray (p0, p1, p2);
			if (p1 != null)
				JNIEnv.CopyArray (p1, native_p1);
		}

		[Register ("writeStringArray", "(I[Ljava/lang/String;Z)V", "GetWriteStringArray_IarrayLjava_lang_String_ZHandler")]
		public virtual unsafe void WriteStringArray (int p0, string[] p1, bool p2)
		{
			// Builds a Java String[] with one new Java string per element of p1; the array
			// reference is freed in the finally block when p1 is non-null.
			IntPtr native_p1 = JNIEnv.NewArray (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeStringArray.(I[Ljava/lang/String;Z)V", this, __args);
			} finally {
				if (p1 != null) {
					// Copies element replacements back into p1; if the Java method set element 1
					// to null, p1[1] becomes null.
					JNIEnv.CopyArray (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteStringList_ILjava_util_List_ZHandler ()
		{
			if (cb_writeStringList_ILjava_util_List_Z == null)
				cb_writeStringList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteStringList_ILjava_util_List_Z));
			return cb_writeStringList_ILjava_util_List_Z;
		}

		static void n_WriteStringList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the Java list so its elements read as managed strings.
			var p1 = JavaList<string>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteStringList (p0, p1, p2);
		}

		[Register ("writeStringList", "(ILjava/util/List;Z)V", "GetWriteStringList_ILjava_util_List_ZHandler")]
		public virtual unsafe void WriteStringList (int p0, IList<string> p1, bool p2)
		{
			// Builds the Java list reference from the managed strings; it is freed in the finally
			// block, and KeepAlive then holds p1 until that point.
			IntPtr native_p1 = JavaList<string>.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeStringList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteStringSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeStringSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeStringSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteStringSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeStringSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteStringSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Untyped SparseArray wrapper; string values come back as Java objects and need
			// conversion when read.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteStringSparseArray (p0, p1, p2);
		}

		[Register ("writeStringSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteStringSparseArray_ILandroid_util_SparseArray_ZHandler")]
		public virtual unsafe void WriteStringSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				// Passes the handle of a SparseArray whose values must already be Java strings.
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeStringSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteTypedArray_IarrayLandroid_os_Parcelable_IZHandler ()
		{
			// Shares the four-argument PPILIZ_V shape with writeParcelable: an int, an array
			// reference, a second int and a bool.
			if (cb_writeTypedArray_IarrayLandroid_os_Parcelable_IZ == null)
				cb_writeTypedArray_IarrayLandroid_os_Parcelable_IZ = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILIZ_V (n_WriteTypedArray_IarrayLandroid_os_Parcelable_IZ));
			return cb_writeTypedArray_IarrayLandroid_os_Parcelable_IZ;
		}

		static void n_WriteTypedArray_IarrayLandroid_os_Parcelable_IZ (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, int p2, bool p3)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java Parcelable[] is exposed as Java.Lang.Object[], because the bound element
			// type T is erased to the array's declared element type on the managed side.
			var p1 = (Java.Lang.Object[]) JNIEnv.GetArray (native_p1, JniHandleOwnership.DoNotTransfer, typeof (Java.Lang.Object));
			__this.WriteTypedArray (p0, p1, p2, p3);
			if (p1 != null)
				JNIEnv.CopyArray<Java.Lang.Object> (p1, native_p1);
		}

		/// <summary>
		/// JavaTypeParameters records the Java bound T extends Parcelable; the managed parameter is
		/// Java.Lang.Object[], so the bound is not checked by the C# compiler and callers must
		/// supply parcelable objects themselves.
		/// </summary>
		[Register ("writeTypedArray", "(I[Landroid/os/Parcelable;IZ)V", "GetWriteTypedArray_IarrayLandroid_os_Parcelable_IZHandler")]
		[JavaTypeParameters (new string [] { "T extends android.os.Parcelable" })]
		public virtual unsafe void WriteTypedArray (int p0, Java.Lang.Object[] p1, int p2, bool p3)
		{
			// Builds the Java array from p1's elements; in the finally block the contents are
			// copied back into p1 and then the reference is freed, as with the other arrays.
			IntPtr native_p1 = JNIEnv.NewArray<Java.Lang.Object> (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				__args [3] = new JniArgumentValue (p3);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeTypedArray.(I[Landroid/os/Parcelable;IZ)V", this, __args);
			} finally {
				if (p1 != null) {
					JNIEnv.CopyArray<Java.Lang.Object> (native_p1, p1);
					JNIEnv.DeleteLocalRef (native_p1);
				}
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteTypedList_ILjava_util_List_ZHandler ()
		{
			// Typed list methods use the same PPILZ_V shape as the untyped ones, since generics do
			// not exist at the JNI level.
			if (cb_writeTypedList_ILjava_util_List_Z == null)
				cb_writeTypedList_ILjava_util_List_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteTypedList_ILjava_util_List_Z));
			return cb_writeTypedList_ILjava_util_List_Z;
		}

		static void n_WriteTypedList_ILjava_util_List_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The non-generic JavaList is used because the Java type parameter T has no managed
			// counterpart here; elements reach the override as plain objects.
			var p1 = JavaList.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteTypedList (p0, p1, p2);
		}

		[Register ("writeTypedList", "(ILjava/util/List;Z)V", "GetWriteTypedList_ILjava_util_List_ZHandler")]
		[JavaTypeParameters (new string [] { "T extends android.os.Parcelable" })]
		public virtual unsafe void WriteTypedList (int p0, System.Collections.IList p1, bool p2)
		{
			// Any non-generic IList is accepted, and its elements are expected to be parcelable
			// Java objects per the recorded bound; the local reference made here is freed in the
			// finally block.
			IntPtr native_p1 = JavaList.ToLocalJniHandle (p1);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeTypedList.(ILjava/util/List;Z)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p1);
				GC.KeepAlive (p1);
			}
		}

		static System.Delegate GetWriteTypedSparseArray_ILandroid_util_SparseArray_ZHandler ()
		{
			if (cb_writeTypedSparseArray_ILandroid_util_SparseArray_Z == null)
				cb_writeTypedSparseArray_ILandroid_util_SparseArray_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPILZ_V (n_WriteTypedSparseArray_ILandroid_util_SparseArray_Z));
			return cb_writeTypedSparseArray_ILandroid_util_SparseArray_Z;
		}

		static void n_WriteTypedSparseArray_ILandroid_util_SparseArray_Z (IntPtr jnienv, IntPtr native__this, int p0, IntPtr native_p1, bool p2)
		{
			var __this = Java.Lang.Object.GetObject<ParcelWrite> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Untyped SparseArray wrapper; per the recorded bound its values are parcelable
			// objects, but the managed side leaves that unchecked.
			var p1 = Java.Lang.Object.GetObject<Android.Util.SparseArray> (native_p1, JniHandleOwnership.DoNotTransfer);
			__this.WriteTypedSparseArray (p0, p1, p2);
		}

		/// <summary>
		/// Carries the same T extends Parcelable bound as WriteTypedArray and WriteTypedList,
		/// recorded as metadata only.
		/// </summary>
		[Register ("writeTypedSparseArray", "(ILandroid/util/SparseArray;Z)V", "GetWriteTypedSparseArray_ILandroid_util_SparseArray_ZHandler")]
		[JavaTypeParameters (new string [] { "T extends android.os.Parcelable" })]
		public virtual unsafe void WriteTypedSparseArray (int p0, Android.Util.SparseArray p1, bool p2)
		{
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (p0);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue (p2);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("writeTypedSparseArray.(ILandroid/util/SparseArray;Z)V", this, __args);
			} finally {
				GC.KeepAlive (p1);
			}
		}

		/// <summary>
		/// Shared member table for the class. It maps the JNI class name to ParcelWrite and looks
		/// up and caches the field and method IDs behind every _members call above. Being a static
		/// readonly field, it is initialized before any instance exists, so those calls always find
		/// it set.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/common/parcel/ParcelWrite", typeof (ParcelWrite));
	}
}
