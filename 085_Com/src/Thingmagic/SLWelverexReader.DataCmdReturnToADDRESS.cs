/*
 * Gives managed code access to nested Java types of the Java class com/thingmagic/SLWelverexReader
 * through JNI: a class that returns a byte array and integer codes, an invoker for Java objects of
 * the DataCmdReturn_inf interface, three Java enums and a class built from a byte array. Each
 * managed wrapper holds a JNI handle. Most calls go through a static JniPeerMembers keyed by a JNI
 * name-and-signature string such as "Data.()[B". Calls from Java go the other way: a Get…Handler
 * method lazily builds a delegate over a static n_… method, which finds the managed peer and calls
 * its overridable method. Byte arrays passed as arguments are copied into Java and copied back
 * afterwards, so writes made by the callee reach the caller.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
	public partial class SLWelverexReader : global::Java.Lang.Object {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']"
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$DataCmdReturn", DoNotGenerateAcw=true)]
		public class DataCmdReturn : global::Java.Lang.Object {
			/// <summary>
			/// Binds this wrapper to the Java inner class by its JNI name and caches the method IDs
			/// it looks up, so each string id below is resolved once and reused on later calls;
			/// every member of DataCmdReturn shares this one instance.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$DataCmdReturn", typeof (DataCmdReturn));

			/// <summary>
			/// JNI handle of the Java class itself rather than of an instance, read from the shared
			/// peer members.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Lets the base Java.Lang.Object reach this type's JNI lookups; it is hidden from the
			/// debugger and IntelliSense because callers never need it.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Class handle that the base type compares against when it decides how to dispatch a
			/// call on this object.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the Java class; together with ThresholdClass it tells the
			/// runtime whether the instance is a managed subclass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when the runtime wraps a Java object that already exists; transfer says whether
			/// this peer takes over the given reference or leaves it with the caller.
			/// </summary>
			protected DataCmdReturn (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// A non-static Java inner class takes its outer instance as a hidden first constructor
			/// argument, so this constructor needs the owning SLWelverexReader.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/thingmagic/SLWelverexReader;)V", "")]
			public unsafe DataCmdReturn (global::Com.Thingmagic.SLWelverexReader __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the constructor signature from the JNI name of the enclosing type; for
				// com/thingmagic/SLWelverexReader it yields
				// "(Lcom/thingmagic/SLWelverexReader;)V", which matches the Register attribute
				// above.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";

				// A non-zero handle means a Java instance is already bound to this peer, so
				// creating a second one is skipped.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				try {
					// Holds the single JNI argument on the stack, so no heap allocation is needed
					// for the call.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null owner is passed to Java as a null reference.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// Creates the Java object but does not run its constructor yet; passing
					// GetType() lets a managed subclass be created as its own Java type.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Takes over the local reference returned by the creation step and keeps the
					// peer's own reference in its place, so the handle stays valid after this JNI
					// frame ends.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					// Runs the Java constructor on the object that was just bound, using the same
					// id and arguments.
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the owner's managed peer reachable until the JNI calls finish;
					// otherwise the collector could free it and invalidate the handle passed in
					// args[0].
					global::System.GC.KeepAlive (__self);
				}
			}

	/// <summary>
	/// Cached delegate for the Java-to-managed Data callback, created on first use by
	/// GetDataHandler.
	/// </summary>
	static Delegate cb_Data;
#pragma warning disable 0169
	/// <summary>
	/// Its name matches the third argument of Data's Register attribute, which is how the runtime
	/// finds this connector when a managed subclass overrides Data.
	/// </summary>
	static Delegate GetDataHandler ()
	{
		if (cb_Data == null)
			cb_Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Data);
		return cb_Data;
	}

	/// <summary>
	/// Runs when Java calls Data on an object backed by a managed subclass; it finds that managed
	/// peer and calls its override.
	/// </summary>
	static IntPtr n_Data (IntPtr jnienv, IntPtr native__this)
	{
		// DoNotTransfer leaves the reference owned by the JNI caller, because it is only borrowed
		// for this call.
		global::Com.Thingmagic.SLWelverexReader.DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Copies the managed result into a new Java byte[] and returns it to Java as the method
		// result.
		return JNIEnv.NewArray (__this.Data ());
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']/method[@name='Data' and count(parameter)=0]"
	[global::Android.Runtime.Register ("Data", "()[B", "GetDataHandler")]
	public virtual unsafe byte[] Data ()
	{
		// The id pairs the Java method name with its JNI descriptor, here no arguments and a
		// byte[] result.
		const string __id = "Data.()[B";
		try {
			// Calls the Java method and returns a local reference to the Java array; passing null
			// means no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
			// Copies the Java array into a new managed byte[] and releases the local reference, so
			// the result does not share storage with Java.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for the DataLength callback from Java.
	/// </summary>
	static Delegate cb_DataLength;
#pragma warning disable 0169
	/// <summary>
	/// Same lazy pattern as GetDataHandler; the delegate is built once and then reused by every
	/// later lookup.
	/// </summary>
	static Delegate GetDataLengthHandler ()
	{
		if (cb_DataLength == null)
			cb_DataLength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DataLength);
		return cb_DataLength;
	}

	/// <summary>
	/// Calls the managed override of DataLength on the peer that backs the Java object; ints cross
	/// JNI without conversion.
	/// </summary>
	static int n_DataLength (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SLWelverexReader.DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.DataLength ();
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']/method[@name='DataLength' and count(parameter)=0]"
	[global::Android.Runtime.Register ("DataLength", "()I", "GetDataLengthHandler")]
	public virtual unsafe int DataLength ()
	{
		// The descriptor "()I" means no arguments and an int result.
		const string __id = "DataLength.()I";
		try {
			// Returns the int straight from the Java method; nothing has to be copied or released.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for GetData, which takes a byte[] and returns nothing.
	/// </summary>
	static Delegate cb_GetData_arrayB;
#pragma warning disable 0169
	/// <summary>
	/// Named in the Register attribute of GetData below, which is how the runtime locates the
	/// connector for an override.
	/// </summary>
	static Delegate GetGetData_arrayBHandler ()
	{
		if (cb_GetData_arrayB == null)
			cb_GetData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetData_arrayB);
		return cb_GetData_arrayB;
	}

	/// <summary>
	/// Called by Java with a Java byte array that the managed override may fill.
	/// </summary>
	static void n_GetData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_cmddata)
	{
		global::Com.Thingmagic.SLWelverexReader.DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		// Copies the Java array into a new managed array; the Java caller keeps ownership of
		// native_cmddata.
		byte[] cmddata = (byte[]) JNIEnv.GetArray (native_cmddata, JniHandleOwnership.DoNotTransfer, typeof (byte));
		// The override writes into the managed copy, not into the Java array itself.
		__this.GetData (cmddata);
		// Copies the managed contents back into the Java array so the Java caller sees what the
		// override wrote; it is skipped when the array is null.
		if (cmddata != null)
			JNIEnv.CopyArray (cmddata, native_cmddata);
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']/method[@name='GetData' and count(parameter)=1 and parameter[1][@type='byte[]']]"
	[global::Android.Runtime.Register ("GetData", "([B)V", "GetGetData_arrayBHandler")]
	public virtual unsafe void GetData (byte[] cmddata)
	{
		// The descriptor "([B)V" means one byte[] argument and no result.
		const string __id = "GetData.([B)V";
		// Copies the caller's buffer into a new Java array, because Java cannot write into managed
		// memory.
		IntPtr native_cmddata = JNIEnv.NewArray (cmddata);
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (native_cmddata);
			// The Java method may fill the array it is given, so the buffer is used for both input
			// and output.
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		} finally {
			// The copy-back and the delete only run for a non-null buffer, and they run even when
			// the Java call throws.
			if (cmddata != null) {
				// Copies the Java array back into the caller's array; with a 4-byte cmddata, the 4
				// bytes the Java side wrote end up in cmddata.
				JNIEnv.CopyArray (native_cmddata, cmddata);
				// Frees the local reference made by NewArray, so repeated calls do not use up the
				// JNI local reference table.
				JNIEnv.DeleteLocalRef (native_cmddata);
			}
			// Keeps the managed array reachable until the copy-back has finished.
			global::System.GC.KeepAlive (cmddata);
		}
	}

	/// <summary>
	/// Cached delegate for the HeaderCode callback from Java.
	/// </summary>
	static Delegate cb_HeaderCode;
#pragma warning disable 0169
	/// <summary>
	/// Builds the HeaderCode delegate once and then reuses it.
	/// </summary>
	static Delegate GetHeaderCodeHandler ()
	{
		if (cb_HeaderCode == null)
			cb_HeaderCode = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_HeaderCode);
		return cb_HeaderCode;
	}

	/// <summary>
	/// Calls the managed override of HeaderCode on the peer that backs the Java object.
	/// </summary>
	static int n_HeaderCode (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SLWelverexReader.DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.HeaderCode ();
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']/method[@name='HeaderCode' and count(parameter)=0]"
	[global::Android.Runtime.Register ("HeaderCode", "()I", "GetHeaderCodeHandler")]
	public virtual unsafe int HeaderCode ()
	{
		// The descriptor "()I" means no arguments and an int result.
		const string __id = "HeaderCode.()I";
		try {
			// Returns whatever int the Java method returns, without conversion.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		} finally {
		}
	}

	/// <summary>
	/// Cached delegate for the Status callback from Java.
	/// </summary>
	static Delegate cb_Status;
#pragma warning disable 0169
	/// <summary>
	/// Builds the Status delegate once and then reuses it.
	/// </summary>
	static Delegate GetStatusHandler ()
	{
		if (cb_Status == null)
			cb_Status = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Status);
		return cb_Status;
	}

	/// <summary>
	/// Calls the managed override of Status on the peer that backs the Java object.
	/// </summary>
	static int n_Status (IntPtr jnienv, IntPtr native__this)
	{
		global::Com.Thingmagic.SLWelverexReader.DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
		return __this.Status ();
	}
#pragma warning restore 0169

	// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='DataCmdReturn']/method[@name='Status' and count(parameter)=0]"
	[global::Android.Runtime.Register ("Status", "()I", "GetStatusHandler")]
	public virtual unsafe int Status ()
	{
		// The descriptor "()I" means no arguments and an int result.
		const string __id = "Status.()I";
		try {
			// Returns the int status straight from the Java call.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		} finally {
		}
	}
}

		/// <summary>
		/// Wraps any Java object that implements the DataCmdReturn_inf interface when no managed
		/// class exists for it; calls go through JNIEnv with method IDs looked up on the object's
		/// own class.
		/// </summary>
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$DataCmdReturn_inf", DoNotGenerateAcw=true)]
		internal class IDataCmdReturn_infInvoker : global::Java.Lang.Object, IDataCmdReturn_inf {
			/// <summary>
			/// Bound to the Java interface type; it supplies the class used by Validate's
			/// instance-of check.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$DataCmdReturn_inf", typeof (IDataCmdReturn_infInvoker));

			/// <summary>
			/// Global reference to the wrapped object's runtime class; this instance owns it, and
			/// Dispose releases it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Handle of the interface type itself, as opposed to class_ref, which is the object's
			/// concrete class.
			/// </summary>
			static IntPtr java_class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Exposes this invoker's JNI lookups to the base type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Unlike the other wrappers, this returns the concrete class of the wrapped object.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return class_ref; }
			}

			/// <summary>
			/// Managed type paired with the Java interface.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Returns the managed wrapper for a Java handle typed as the interface; the runtime
			/// picks or builds the peer.
			/// </summary>
			public static global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf? GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf> (handle, transfer);
			}

			/// <summary>
			/// Runs before the base constructor, so a handle of the wrong type is rejected before
			/// any wrapper state is set up.
			/// </summary>
			static IntPtr Validate (IntPtr handle)
			{
				// Throws InvalidCastException naming both the object's Java class and the
				// interface when the handle does not implement DataCmdReturn_inf.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (
		        		string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
		                	JNIEnv.GetClassNameFromInstance (handle), "com.thingmagic.SLWelverexReader.DataCmdReturn_inf"));
				return handle;
			}

			/// <summary>
			/// Releases the class global reference once; zeroing it afterwards makes a second
			/// Dispose skip the delete.
			/// </summary>
			protected override void Dispose (bool disposing)
			{
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			/// <summary>
			/// Validate runs first in the base-constructor argument, so the class lookup below only
			/// ever sees a compatible object.
			/// </summary>
			public IDataCmdReturn_infInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// Gets a local reference to the wrapped object's concrete class.
				IntPtr class_ref = JNIEnv.GetObjectClass (Handle);
				// Turns the class reference into a global one so it stays valid across calls and
				// threads, then drops the local reference.
				this.class_ref = JNIEnv.NewGlobalRef (class_ref);
				JNIEnv.DeleteLocalRef (class_ref);
			}

			/// <summary>
			/// Cached delegate for the Java-to-managed GetValue callback.
			/// </summary>
			static Delegate cb_GetValue;
#pragma warning disable 0169
			/// <summary>
			/// Builds the GetValue delegate once and then reuses it.
			/// </summary>
			static Delegate GetGetValueHandler ()
			{
				if (cb_GetValue == null)
					cb_GetValue = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_GetValue);
				return cb_GetValue;
			}

			/// <summary>
			/// Calls the managed implementation's Value getter when Java calls GetValue.
			/// </summary>
			static IntPtr n_GetValue (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Returns a new local reference to the result, which the JNI caller then owns.
				return JNIEnv.ToLocalJniHandle (__this.Value);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID of GetValue, cached per invoker after the first read of Value.
			/// </summary>
			IntPtr id_GetValue;
			public unsafe global::Java.Lang.Object Value {
				get {
					// The ID is looked up on the object's own class the first time Value is read
					// and then reused.
					if (id_GetValue == IntPtr.Zero)
						id_GetValue = JNIEnv.GetMethodID (class_ref, "GetValue", "()Ljava/lang/Object;");
					// Wraps the local reference that the call returns and lets the wrapper take it
					// over.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (JNIEnv.CallObjectMethod  (Handle, id_GetValue), JniHandleOwnership.TransferLocalRef)!;
				}
			}

			/// <summary>
			/// Cached delegate for the interface's GetData callback.
			/// </summary>
			static Delegate cb_GetData_arrayB;
#pragma warning disable 0169
			/// <summary>
			/// Builds the GetData delegate once and then reuses it.
			/// </summary>
			static Delegate GetGetData_arrayBHandler ()
			{
				if (cb_GetData_arrayB == null)
					cb_GetData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetData_arrayB);
				return cb_GetData_arrayB;
			}

			/// <summary>
			/// Same copy-in, call, copy-back steps as the DataCmdReturn callback, so the Java
			/// caller sees what the managed code wrote into its array.
			/// </summary>
			static void n_GetData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.IDataCmdReturn_inf> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				// Makes a managed copy of the Java array; the Java caller keeps ownership of
				// native_p0.
				byte[] p0 = (byte[]) JNIEnv.GetArray (native_p0, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.GetData (p0);
				// Writes the managed contents back into the Java array; skipped for a null array.
				if (p0 != null)
					JNIEnv.CopyArray (p0, native_p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Method ID of GetData, cached per invoker.
			/// </summary>
			IntPtr id_GetData_arrayB;
			public unsafe void GetData (byte[] p0)
			{
				// Looks up the ([B)V method on the concrete class on first use and then reuses the
				// ID.
				if (id_GetData_arrayB == IntPtr.Zero)
					id_GetData_arrayB = JNIEnv.GetMethodID (class_ref, "GetData", "([B)V");
				// Copies the managed buffer into a new Java array for the call.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				// Calls the interface method; the Java side may fill the array.
				JNIEnv.CallVoidMethod (Handle, id_GetData_arrayB, __args);
				// For a non-null buffer, copies the Java array back into p0 and frees the local
				// reference.
				if (p0 != null) {
					JNIEnv.CopyArray (native_p0, p0);
					JNIEnv.DeleteLocalRef (native_p0);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_Protocol']"
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$Param_Protocol", DoNotGenerateAcw=true)]
		public sealed class Param_Protocol : global::Java.Lang.Enum {
			/// <summary>
			/// Binds to the Java enum Param_Protocol; the static constant properties and methods
			/// below share it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$Param_Protocol", typeof (Param_Protocol));

			/// <summary>
			/// Each read fetches the Java static field again and gets its managed wrapper; the four
			/// properties differ only in the field name.
			/// </summary>
			[global::Android.Runtime.Register ("Gen2_M")] public static global::Com.Thingmagic.SLWelverexReader.Param_Protocol Gen2M { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (_members.StaticFields.GetObjectValue ("Gen2_M.Lcom/thingmagic/SLWelverexReader$Param_Protocol;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Gen2_Q")] public static global::Com.Thingmagic.SLWelverexReader.Param_Protocol Gen2Q { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (_members.StaticFields.GetObjectValue ("Gen2_Q.Lcom/thingmagic/SLWelverexReader$Param_Protocol;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Gen2_Session")] public static global::Com.Thingmagic.SLWelverexReader.Param_Protocol Gen2Session { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (_members.StaticFields.GetObjectValue ("Gen2_Session.Lcom/thingmagic/SLWelverexReader$Param_Protocol;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Gen2_Target")] public static global::Com.Thingmagic.SLWelverexReader.Param_Protocol Gen2Target { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (_members.StaticFields.GetObjectValue ("Gen2_Target.Lcom/thingmagic/SLWelverexReader$Param_Protocol;").Handle, JniHandleOwnership.TransferLocalRef); } }
			/// <summary>
			/// JNI handle of the enum class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes this enum's JNI lookups to the base type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Class handle used for dispatch decisions.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the Java enum.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal so that only the runtime wraps existing Java constants; managed code cannot
			/// create new enum values.
			/// </summary>
			internal Param_Protocol (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_Protocol']/method[@name='value' and count(parameter)=0]"
			[global::Android.Runtime.Register ("value", "()I", "")]
			public unsafe int Value ()
			{
				// Calls the enum's Java value() method, which returns an int for the constant.
				const string __id = "value.()I";
				
					// Returns the int result of that call directly.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_Protocol']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
			[global::Android.Runtime.Register ("valueOf", "(I)Lcom/thingmagic/SLWelverexReader$Param_Protocol;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.Param_Protocol ValueOf (int value)
			{
				// Calls a static valueOf(int) declared on the Java enum, which maps an int back to
				// a constant.
				const string __id = "valueOf.(I)Lcom/thingmagic/SLWelverexReader$Param_Protocol;";
				// Holds the single int argument on the stack.
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Wraps the returned constant; the wrapper takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_Protocol']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$Param_Protocol;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.Param_Protocol ValueOf (string name)
			{
				// Enum lookup by name; Java's Enum.valueOf throws IllegalArgumentException for a
				// name that matches no constant.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$Param_Protocol;";

				// Converts the managed string to a Java string local reference.
				var native_name = JNIEnv.NewString (name);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Returns the managed wrapper for the matching constant.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_Protocol> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string even when valueOf throws.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_Protocol']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/SLWelverexReader$Param_Protocol;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.Param_Protocol[] Values ()
			{
				// Returns every constant in declaration order; Java's values() gives a new array
				// on each call.
				const string __id = "values.()[Lcom/thingmagic/SLWelverexReader$Param_Protocol;";
				
						// Calls values() with no arguments and receives a Java array of constants.
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						// Converts each element into its managed wrapper and releases the Java
						// array reference.
						return (global::Com.Thingmagic.SLWelverexReader.Param_Protocol[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SLWelverexReader.Param_Protocol));
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_ReaderConf']"
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$Param_ReaderConf", DoNotGenerateAcw=true)]
		public sealed class Param_ReaderConf : global::Java.Lang.Enum {
			/// <summary>
			/// Binds to the Java enum Param_ReaderConf; its members follow the same pattern as
			/// Param_Protocol but have no valueOf(int).
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$Param_ReaderConf", typeof (Param_ReaderConf));

			/// <summary>
			/// Each read fetches the static field again; the seven properties differ only in the
			/// field name.
			/// </summary>
			[global::Android.Runtime.Register ("Antenna_Identifier")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf AntennaIdentifier { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("Antenna_Identifier.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Check_Antenna_Connection")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf CheckAntennaConnection { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("Check_Antenna_Connection.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("GPIO_Antenna_Switch")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf GPIOAntennaSwitch { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("GPIO_Antenna_Switch.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Maximum_EPC_Length")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf MaximumEPCLength { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("Maximum_EPC_Length.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Record_highest_RSSI")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf RecordHighestRSSI { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("Record_highest_RSSI.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("TagData_Identifier")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf TagDataIdentifier { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("TagData_Identifier.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }

			[global::Android.Runtime.Register ("Transmit_Mode")] public static global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf TransmitMode { get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (_members.StaticFields.GetObjectValue ("Transmit_Mode.Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;").Handle, JniHandleOwnership.TransferLocalRef); } }
			/// <summary>
			/// JNI handle of the enum class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes this enum's JNI lookups to the base type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}
			/// <summary>
			/// Class handle used for dispatch decisions.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the Java enum.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal so that new constants cannot be created from managed code.
			/// </summary>
			internal Param_ReaderConf (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_ReaderConf']/method[@name='value' and count(parameter)=0]"
			[global::Android.Runtime.Register ("value", "()I", "")]
			public unsafe int Value ()
			{
				// Calls the enum's Java value() method for its int code.
				const string __id = "value.()I";
				
					// Returns the int result of that call directly.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_ReaderConf']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf ValueOf (string name)
			{
				// Lookup by constant name; a name that matches no constant makes the Java side
				// throw.
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;";

				// The Java string local reference is freed in the finally block below.
				var native_name = JNIEnv.NewString (name);
				try {
					var __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					// Wraps the returned constant; the wrapper takes over the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
				} finally {
					// Frees the Java string on both normal and exceptional exit.
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='Param_ReaderConf']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf[] Values ()
			{
				// Returns all Param_ReaderConf constants as managed wrappers.
				const string __id = "values.()[Lcom/thingmagic/SLWelverexReader$Param_ReaderConf;";
				
						// Receives the Java array that values() returns.
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						// Converts each element and releases the Java array reference.
						return (global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SLWelverexReader.Param_ReaderConf));
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='R902MetadataFlag']"
		[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$R902MetadataFlag", DoNotGenerateAcw=true)]
		public partial class R902MetadataFlag : global::Java.Lang.Object {
			static Delegate cb_AntennaID;
			static Delegate cb_Frequency;
			static Delegate cb_MetaDataLenth;
			static Delegate cb_Rssi;
			static Delegate cb_TagReadDataCount;
			static Delegate cb_To_CmdData;
			static Delegate cb_To_CmdData_Byte;

			/// <summary>
			/// JNI handle of the R902MetadataFlag Java class.
			/// </summary>
			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes this class's JNI lookups to the base type.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Class handle used for dispatch decisions.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Managed type paired with the Java class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when the runtime wraps an existing Java R902MetadataFlag.
			/// </summary>
			protected R902MetadataFlag (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The Java inner-class constructor takes the owning reader plus a byte array, so the
			/// descriptor has two parameters.
			/// </summary>
			[global::Android.Runtime.Register (".ctor", "(Lcom/thingmagic/SLWelverexReader;[B)V", "")]
			public unsafe R902MetadataFlag (global::Com.Thingmagic.SLWelverexReader __self, byte[] mflagbyte) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds "(Lcom/thingmagic/SLWelverexReader;[B)V" from the enclosing type's JNI
				// name, which matches the Register attribute.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";

				// Skips creation when a Java instance is already bound to this peer.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				// Copies mflagbyte into a new Java array before the constructor runs.
				var native_mflagbyte = JNIEnv.NewArray (mflagbyte);
				try {
					// Two stack slots hold the owner reference and the array reference.
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_mflagbyte);
					// Creates the Java object; the Java constructor runs in FinishCreateInstance
					// below.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					// Takes over the returned local reference and keeps the peer's own reference
					// in its place.
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
						// After construction, copies the Java array back into mflagbyte so changes
						// made by the constructor are seen, then frees the local reference;
						// skipped for null.
						if (mflagbyte != null) {
							JNIEnv.CopyArray (native_mflagbyte, mflagbyte);
							JNIEnv.DeleteLocalRef (native_mflagbyte);
						}
						// Keeps both the owner peer and the byte array reachable until the JNI
						// work is done.
						global::System.GC.KeepAlive (__self);
						global::System.GC.KeepAlive (mflagbyte);
				}
			}
		}

		public sealed partial class ADDRESS : global::Java.Lang.Enum {
			/// <summary>
			/// Binds to the Java enum ADDRESS.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$ADDRESS", typeof (ADDRESS));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']/nested-class[@name='ADDRESS']/method[@name='values' and count(parameter)=0]"
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/SLWelverexReader$ADDRESS;", "")]
			public static unsafe global::Com.Thingmagic.SLWelverexReader.ADDRESS[] Values ()
			{
				// Calls the enum's values() method, which returns all constants in declaration
				// order.
				const string __id = "values.()[Lcom/thingmagic/SLWelverexReader$ADDRESS;";
				
						var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
						// Converts the Java array into managed ADDRESS wrappers and releases the
						// array reference.
						return (global::Com.Thingmagic.SLWelverexReader.ADDRESS[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SLWelverexReader.ADDRESS));
			}
		}
	}
}
