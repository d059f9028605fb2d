/*
 * Lets C# create and call four Java classes that are nested inside the Java command class, through
 * JNI. Each constructor builds a JNI signature whose first parameter is the outer command object.
 * It copies managed arrays into Java arrays, creates the Java object and binds it to this managed
 * peer, then copies the arrays back and frees the local references. Each instance method calls its
 * Java counterpart by a "name.(signature)" key and converts the result to a managed value. The
 * paired static handler and n_ callback let Java reach a managed override of that method.
 * R902TagMeta instead reads and writes Java fields directly.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza;

public partial class R902Command : global::Java.Lang.Object
{
	[global::Android.Runtime.Register ("com/garveza/r902Command$R902Region", DoNotGenerateAcw=true)]
	public partial class R902Region : global::Java.Lang.Object {

		/// <summary>
		/// Peer-member table keyed by the Java nested class name. Every constructor, method call
		/// and field access in R902Region goes through it, so the string must match the Java class
		/// exactly.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902Region", typeof (R902Region));

		/// <summary>
		/// The signature starts with the outer class because a Java inner-class constructor takes
		/// its enclosing instance as a hidden first argument. The managed __self parameter supplies
		/// that instance.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
		public unsafe R902Region (global::Com.Garveza.R902Command? __self, byte[]? data) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Builds the same signature at run time from the declaring type's JNI name. For an
			// outer class registered as X, the id becomes "(LX;[B)V", which must agree with the
			// Register attribute above.
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";[B)V";
			// A non-zero handle means a Java object is already bound to this peer. Creating a
			// second one would leave the first unattached, so construction stops here.
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Copies the managed bytes into a new Java byte array held by a local reference. The
			// Java constructor receives this copy, not the managed array itself.
			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				// Stack-allocated argument block with one slot per constructor parameter. It only
				// has to live through the Start and Finish calls below.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// A null outer object is passed as a null Java reference; nothing on the managed
				// side rejects it.
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_data);
				// Start, SetHandle and Finish must run in this order. Start produces the Java
				// object, SetHandle binds it to this peer and takes over the local reference, and
				// Finish completes construction on the now-bound object.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Runs even if construction throws. It copies the Java array back, so changes the
				// Java constructor made to it appear in the caller's array, then frees the local
				// reference. With null data no Java array was made, so both steps are skipped.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps the managed arguments reachable until the JNI calls have returned, so the
				// handles taken from them stay valid for the whole construction.
				GC.KeepAlive (__self);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Overload that takes a RegionE object instead of raw bytes. It follows the same
		/// create-and-bind sequence but has no array to copy back or free.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;Lcom/garveza/Region$RegionE;)V", "")]
		public unsafe R902Region (global::Com.Garveza.R902Command? __self, global::Com.Garveza.Region.RegionE? rg) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";Lcom/garveza/Region$RegionE;)V";
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				// A null rg becomes a null Java reference in the second slot.
				__args [1] = new JniArgumentValue ((rg == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rg).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				GC.KeepAlive (__self);
				GC.KeepAlive (rg);
			}
		}

#pragma warning disable 0169
		/// <summary>
		/// Creates the delegate that wraps n_Frequencys on first use and caches it in
		/// cb_Frequencys. The Register attribute below names this handler so the runtime can find
		/// it.
		/// </summary>
		static global::System.Delegate GetFrequencysHandler ()
		{
			if (cb_Frequencys == null)
				cb_Frequencys = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Frequencys);
			return cb_Frequencys;
		}

		/// <summary>
		/// Entry point for calls arriving from Java. It looks up the managed peer for the Java this
		/// reference with DoNotTransfer, because Java still owns that reference. It then calls the
		/// virtual Frequencys so a managed override runs, and copies the int[] result into a new
		/// Java array.
		/// </summary>
		static IntPtr n_Frequencys (IntPtr jnienv, IntPtr native__this)
		{
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Frequencys ());
		}

		[global::Android.Runtime.Register ("Frequencys", "()[I", "GetFrequencysHandler")]
		public virtual unsafe int[] Frequencys ()
		{
			const string __id = "Frequencys.()[I";
			// Calls the Java method through its key and copies the returned Java int array into a
			// new managed int[]. TransferLocalRef lets the conversion free the returned local
			// reference.
			return (int[]?) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static global::System.Delegate GetRegionHandler ()
		{
			if (cb_Region == null)
				cb_Region = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Region);
			return cb_Region;
		}

		static IntPtr n_Region (IntPtr jnienv, IntPtr native__this)
		{
			// Converts the managed result back into a local JNI reference that Java can receive as
			// the return value.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Region ());
		}

		/// <summary>
		/// The return type is the command class's own R902_RegionE, which differs from the
		/// Region.RegionE returned by To_ModuleTech_Type.
		/// </summary>
		[global::Android.Runtime.Register ("Region", "()Lcom/garveza/r902Command$R902_RegionE;", "GetRegionHandler")]
		public virtual unsafe global::Com.Garveza.R902Command.R902_RegionE? Region ()
		{
			const string __id = "Region.()Lcom/garveza/r902Command$R902_RegionE;";
			// Wraps the Java object returned by the call as an R902_RegionE peer and releases the
			// local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902_RegionE> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef);
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static global::System.Delegate GetTo_CmdDataHandler ()
		{
			if (cb_To_CmdData == null)
				cb_To_CmdData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData);
			return cb_To_CmdData;
		}

		static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
		{
			// Java-facing callback for To_CmdData. The managed byte[] result is copied into a new
			// Java byte[] that is returned as a local reference.
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.To_CmdData ());
		}

		[global::Android.Runtime.Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
		public virtual unsafe byte[] To_CmdData ()
		{
			const string __id = "To_CmdData.()[B";
			// Returns a managed copy of the Java byte[]. Later edits to the returned array do not
			// reach the Java side.
			return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static global::System.Delegate GetTo_CmdData_ByteHandler ()
		{
			if (cb_To_CmdData_Byte == null)
				cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData_Byte);
			return cb_To_CmdData_Byte;
		}

		static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
		{
			// The generic NewArray passes each element as a java.lang.Byte object, matching the
			// boxed array type in the signature, rather than as a primitive byte.
			return global::Android.Runtime.JNIEnv.NewArray<global::Java.Lang.Byte> (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.To_CmdData_Byte ());
		}

		[global::Android.Runtime.Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
		public virtual unsafe global::Java.Lang.Byte[] To_CmdData_Byte ()
		{
			const string __id = "To_CmdData_Byte.()[Ljava/lang/Byte;";
			// Same call shape as To_CmdData, but the ()[Ljava/lang/Byte; signature returns boxed
			// Java Byte objects. Each element therefore arrives as a managed Java.Lang.Byte peer,
			// not a plain byte.
			return (global::Java.Lang.Byte[]?) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
		}
#pragma warning restore 0169

#pragma warning disable 0169
		static global::System.Delegate GetTo_ModuleTech_TypeHandler ()
		{
			if (cb_To_ModuleTech_Type == null)
				cb_To_ModuleTech_Type = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_ModuleTech_Type);
			return cb_To_ModuleTech_Type;
		}

		static IntPtr n_To_ModuleTech_Type (IntPtr jnienv, IntPtr native__this)
		{
			// Hands the RegionE result back to Java as a local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Region> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.To_ModuleTech_Type ());
		}

		[global::Android.Runtime.Register ("To_ModuleTech_Type", "()Lcom/garveza/Region$RegionE;", "GetTo_ModuleTech_TypeHandler")]
		public virtual unsafe global::Com.Garveza.Region.RegionE? To_ModuleTech_Type ()
		{
			const string __id = "To_ModuleTech_Type.()Lcom/garveza/Region$RegionE;";
			// Wraps the returned Java object as a Region.RegionE peer, freeing the local
			// reference.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.Region.RegionE> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef);
		}
#pragma warning restore 0169
	}

	/// <summary>
	/// DoNotGenerateAcw marks this as a wrapper for an existing Java class, so no Java callable
	/// wrapper is produced for it.
	/// </summary>
	[global::Android.Runtime.Register ("com/garveza/r902Command$R902SingleTagInvenInfo", DoNotGenerateAcw=true)]
	public class R902SingleTagInvenInfo : global::Java.Lang.Object {

		/// <summary>
		/// Separate peer-member table for this nested class. The overrides below return it, so
		/// base-class operations resolve against this Java class and not java.lang.Object.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902SingleTagInvenInfo", typeof (R902SingleTagInvenInfo));

		/// <summary>
		/// JNI class handle for this nested class, taken from the peer table. The new modifier
		/// hides the base class's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Object this class's table so field and method lookups use the right
			// Java class.
			get { return _members; }
		}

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
		/// Used by the runtime to wrap a Java object that already exists. The ownership flag says
		/// whether the passed handle is taken over or left with the caller.
		/// </summary>
		protected R902SingleTagInvenInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
		public unsafe R902SingleTagInvenInfo (global::Com.Garveza.R902Command? __self, byte[]? data) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Same creation sequence as the R902Region byte[] constructor: the outer instance
			// first, then the data array.
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";[B)V";
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_data);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Copy-back and release happen only for non-null data, since no Java array is made
				// for null.
				if (data != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (__self);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Cached callback delegate, filled on first request by the handler below and reused
		/// afterwards.
		/// </summary>
		static global::System.Delegate? cb_ToTagReadData;
#pragma warning disable 0169
		static global::System.Delegate GetToTagReadDataHandler ()
		{
			if (cb_ToTagReadData == null)
				cb_ToTagReadData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ToTagReadData);
			return cb_ToTagReadData;
		}

		static IntPtr n_ToTagReadData (IntPtr jnienv, IntPtr native__this)
		{
			// Runs the managed ToTagReadData for the peer bound to the Java object and returns its
			// TagReadData as a local reference.
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902SingleTagInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.ToTagReadData ());
		}

		[global::Android.Runtime.Register ("ToTagReadData", "()Lcom/garveza/TagReadData;", "GetToTagReadDataHandler")]
		public virtual unsafe global::Com.Garveza.TagReadData? ToTagReadData ()
		{
			const string __id = "ToTagReadData.()Lcom/garveza/TagReadData;";
			// Converts the Java object returned by ToTagReadData into a TagReadData peer.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef);
		}
#pragma warning restore 0169
	}

	[global::Android.Runtime.Register ("com/garveza/r902Command$R902Taginfo", DoNotGenerateAcw=true)]
	public class R902Taginfo : global::Java.Lang.Object {

		/// <summary>
		/// Peer table for R902Taginfo. All seven accessor methods below dispatch through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902Taginfo", typeof (R902Taginfo));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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

		protected R902Taginfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// pepclength travels as a separate Java int alongside epc. Nothing on the managed side
		/// checks it against epc.Length.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[BI)V", "")]
		public unsafe R902Taginfo (global::Com.Garveza.R902Command? __self, byte[]? epc, int pepclength) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";[BI)V";
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			IntPtr native_epc = global::Android.Runtime.JNIEnv.NewArray (epc);
			try {
				// Three slots: the outer instance, the EPC array and the length.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_epc);
				// Primitive ints go into the argument block directly; no reference is created or
				// freed for them.
				__args [2] = new JniArgumentValue (pepclength);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				if (epc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_epc, epc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
				}
				GC.KeepAlive (__self);
				GC.KeepAlive (epc);
			}
		}

		/// <summary>
		/// Extended overload that also takes a metadata byte array and an R902MetadataFlag object.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;[BI[BLcom/garveza/r902Command$R902MetadataFlag;)V", "")]
		public unsafe R902Taginfo (global::Com.Garveza.R902Command? __self, byte[]? epc, int pepclength, byte[]? metadata, global::Com.Garveza.R902Command.R902MetadataFlag? metasign) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";[BI[BLcom/garveza/r902Command$R902MetadataFlag;)V";
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			// Both arrays are copied into Java before the call, so either may be modified by the
			// Java constructor and copied back below.
			IntPtr native_epc = global::Android.Runtime.JNIEnv.NewArray (epc);
			IntPtr native_metadata = global::Android.Runtime.JNIEnv.NewArray (metadata);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_epc);
				__args [2] = new JniArgumentValue (pepclength);
				__args [3] = new JniArgumentValue (native_metadata);
				// A null metasign is passed as a null Java reference.
				__args [4] = new JniArgumentValue ((metasign == null) ? IntPtr.Zero : ((global::Java.Lang.Object) metasign).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Each array is copied back and released on its own null check. For example, a
				// non-null epc with null metadata releases only the epc copy.
				if (epc != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_epc, epc);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epc);
				}
				if (metadata != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_metadata, metadata);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_metadata);
				}
				GC.KeepAlive (__self);
				GC.KeepAlive (epc);
				GC.KeepAlive (metadata);
				// Keeps all four reference arguments alive until the Java constructor has
				// returned.
				GC.KeepAlive (metasign);
			}
		}

		static global::System.Delegate? cb_AntennaId;
#pragma warning disable 0169
		static global::System.Delegate GetAntennaIdHandler ()
		{
			// Creates and caches the int-returning callback used when Java invokes AntennaId.
			if (cb_AntennaId == null)
				cb_AntennaId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_AntennaId);
			return cb_AntennaId;
		}

		static int n_AntennaId (IntPtr jnienv, IntPtr native__this)
		{
			// Returns the managed AntennaId result straight to Java; an int needs no conversion.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.AntennaId ();
		}

		[global::Android.Runtime.Register ("AntennaId", "()I", "GetAntennaIdHandler")]
		public virtual unsafe int AntennaId ()
		{
			const string __id = "AntennaId.()I";
			// Primitive results come straight back from the JNI int call, so there is no reference
			// to free.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_CRC;
#pragma warning disable 0169
		static global::System.Delegate GetCRCHandler ()
		{
			if (cb_CRC == null)
				cb_CRC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_CRC);
			return cb_CRC;
		}

		static short n_CRC (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.CRC ();
		}

		[global::Android.Runtime.Register ("CRC", "()S", "GetCRCHandler")]
		public virtual unsafe short CRC ()
		{
			const string __id = "CRC.()S";
			// A Java short maps to a signed C# short. A value with the top bit set therefore reads
			// as negative; for example, 0xFFFF comes back as -1.
			return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_EPC;
#pragma warning disable 0169
		static global::System.Delegate GetEPCHandler ()
		{
			if (cb_EPC == null)
				cb_EPC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EPC);
			return cb_EPC;
		}

		static IntPtr n_EPC (IntPtr jnienv, IntPtr native__this)
		{
			// Copies the managed EPC bytes into a new Java byte[] for the caller on the Java side.
			return global::Android.Runtime.JNIEnv.NewArray (global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.EPC ());
		}

		[global::Android.Runtime.Register ("EPC", "()[B", "GetEPCHandler")]
		public virtual unsafe byte[] EPC ()
		{
			const string __id = "EPC.()[B";
			// Returns a fresh managed copy of the Java EPC array on each call.
			return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null)!.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_EPCLength;
#pragma warning disable 0169
		static global::System.Delegate GetEPCLengthHandler ()
		{
			if (cb_EPCLength == null)
				cb_EPCLength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_EPCLength);
			return cb_EPCLength;
		}

		static int n_EPCLength (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.EPCLength ();
		}

		[global::Android.Runtime.Register ("EPCLength", "()I", "GetEPCLengthHandler")]
		public virtual unsafe int EPCLength ()
		{
			const string __id = "EPCLength.()I";
			// Returns the length value held on the Java side, which can differ from EPC().Length,
			// since the two are supplied separately at construction.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_Frequency;
#pragma warning disable 0169
		static global::System.Delegate GetFrequencyHandler ()
		{
			if (cb_Frequency == null)
				cb_Frequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Frequency);
			return cb_Frequency;
		}

		static int n_Frequency (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Frequency ();
		}

		[global::Android.Runtime.Register ("Frequency", "()I", "GetFrequencyHandler")]
		public virtual unsafe int Frequency ()
		{
			const string __id = "Frequency.()I";
			// Plain int result from the Java Frequency method.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_PC;
#pragma warning disable 0169
		static global::System.Delegate GetPCHandler ()
		{
			if (cb_PC == null)
				cb_PC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_S) n_PC);
			return cb_PC;
		}

		static short n_PC (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.PC ();
		}

		[global::Android.Runtime.Register ("PC", "()S", "GetPCHandler")]
		public virtual unsafe short PC ()
		{
			const string __id = "PC.()S";
			// PC uses the same signed 16-bit mapping as CRC.
			return _members.InstanceMethods.InvokeVirtualInt16Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_Rssi;
#pragma warning disable 0169
		static global::System.Delegate GetRssiHandler ()
		{
			if (cb_Rssi == null)
				cb_Rssi = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Rssi);
			return cb_Rssi;
		}

		static int n_Rssi (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.Rssi ();
		}

		[global::Android.Runtime.Register ("Rssi", "()I", "GetRssiHandler")]
		public virtual unsafe int Rssi ()
		{
			const string __id = "Rssi.()I";
			// Rssi is returned as an int here, unlike the sbyte rssi field of R902TagMeta.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
#pragma warning restore 0169

		static global::System.Delegate? cb_TagReadCount;
#pragma warning disable 0169
		static global::System.Delegate GetTagReadCountHandler ()
		{
			if (cb_TagReadCount == null)
				cb_TagReadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_TagReadCount);
			return cb_TagReadCount;
		}

		static int n_TagReadCount (IntPtr jnienv, IntPtr native__this)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Taginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!.TagReadCount ();
		}

		[global::Android.Runtime.Register ("TagReadCount", "()I", "GetTagReadCountHandler")]
		public virtual unsafe int TagReadCount ()
		{
			const string __id = "TagReadCount.()I";
			// Plain int result from the Java TagReadCount method.
			return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
		}
#pragma warning restore 0169
	}

	[global::Android.Runtime.Register ("com/garveza/r902Command$R902TagMeta", DoNotGenerateAcw=true)]
	public partial class R902TagMeta : global::Java.Lang.Object {

		/// <summary>
		/// Maps a Java byte field. Java bytes are signed, so the property is sbyte with range -128
		/// to 127.
		/// </summary>
		[global::Android.Runtime.Register ("antennaid")]
		public sbyte Antennaid {
			// Reads the field through its "name.type" key on every access; no value is cached on
			// the managed side.
			get { return _members.InstanceFields.GetSByteValue ("antennaid.B", this); }
			// Writes straight into the Java object's field.
			set { _members.InstanceFields.SetValue ("antennaid.B", this, value); }
		}

		[global::Android.Runtime.Register ("frequencybyte")]
		public global::System.Collections.Generic.IList<byte>? Frequencybyte {
			get {
				// Reads the byte[] field and wraps it as an IList<byte>. TransferLocalRef hands
				// the returned local reference to the wrapper.
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("frequencybyte.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Converts the list into a new Java byte array; a two-element list, for instance,
				// becomes a Java byte[2]. Once the field holds the array, the local reference is
				// no longer needed, so finally frees it even if the store fails.
				var native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("frequencybyte.[B", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		[global::Android.Runtime.Register ("rssi")]
		public sbyte Rssi {
			// Signed Java byte field, mapped to sbyte like antennaid.
			get { return _members.InstanceFields.GetSByteValue ("rssi.B", this); }
			set { _members.InstanceFields.SetValue ("rssi.B", this, value); }
		}

		[global::Android.Runtime.Register ("tagreadcountbyte")]
		public global::System.Collections.Generic.IList<byte>? Tagreadcountbyte {
			get {
				// Same array wrapping as frequencybyte, applied to the tagreadcountbyte field.
				return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("tagreadcountbyte.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Same convert, store and free sequence as the frequencybyte setter.
				var native_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("tagreadcountbyte.[B", this, new JniObjectReference (native_value));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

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
		/// Runtime wrapping constructor for an existing Java R902TagMeta.
		/// </summary>
		protected R902TagMeta (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Takes only the outer command instance. The fields keep whatever the Java constructor
		/// sets until they are written through the properties above.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "(Lcom/garveza/r902Command;)V", "")]
		public unsafe R902TagMeta (global::Com.Garveza.R902Command? __self) : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Signature contains just the outer class, such as "(LX;)V" for an outer class
			// registered as X.
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType!) + ";)V";
			if (((global::Java.Lang.Object) this).Handle != global::System.IntPtr.Zero)
				return;

			try {
				// A single slot, because the enclosing instance is the only argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((global::System.Object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Keeps __self alive until the Java constructor has used its handle.
				GC.KeepAlive (__self);
			}
		}
	}
}
