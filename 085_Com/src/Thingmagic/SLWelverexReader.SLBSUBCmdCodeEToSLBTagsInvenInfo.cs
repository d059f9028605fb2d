/*
 * Exposes three nested Java types of com.thingmagic.SLWelverexReader to C# through JNI: an enum of
 * sub-command codes, a per-tag record, and an inventory result record. Each wrapper holds a JNI
 * handle to its Java object. It forwards each property and method to Java by name and JNI
 * signature through a static JniPeerMembers cache for its class, converting strings and byte
 * arrays at the boundary. Constructors create the Java object, bind its handle to the managed
 * instance, and release the local references they made in a finally block. The virtual methods of
 * the two record classes are paired with static callbacks and lazily built delegates, so Java can
 * call into a managed override.
 */
using System;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {
// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader']"
public partial class SLWelverexReader : global::Java.Lang.Object {

// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']"
	public sealed partial class SLBSUBCmdCodeE : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='ZENSAVIO_ChangeAreaPwd']"
		[Register ("ZENSAVIO_ChangeAreaPwd")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE ZENSAVIOChangeAreaPwd {
			// Each read makes a fresh JNI lookup; nothing is cached on the managed side, so keep
			// the result in a local if it is needed in a loop.
			get {
				// The key is the Java field name, a dot, then its type descriptor; the $ form
				// names the nested Java class, and a descriptor that does not match the Java field
				// makes the lookup fail.
				var __v = _members.StaticFields.GetObjectValue ("ZENSAVIO_ChangeAreaPwd.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				// TransferLocalRef passes the local reference to GetObject, which releases it once
				// the managed wrapper exists, so repeated reads do not pile up JNI local
				// references.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='OEM_FORMAT']"
		[Register ("OEM_FORMAT")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE OemFormat {
			get {
				// Same lookup as ZENSAVIOChangeAreaPwd, for the OEM_FORMAT constant.
				var __v = _members.StaticFields.GetObjectValue ("OEM_FORMAT.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='OEM_READ']"
		[Register ("OEM_READ")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE OemRead {
			get {
				// Same lookup as ZENSAVIOChangeAreaPwd, for the OEM_READ constant.
				var __v = _members.StaticFields.GetObjectValue ("OEM_READ.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='OEM_WRITE']"
		[Register ("OEM_WRITE")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE OemWrite {
			get {
				// Same lookup as ZENSAVIOChangeAreaPwd, for the OEM_WRITE constant.
				var __v = _members.StaticFields.GetObjectValue ("OEM_WRITE.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='QuicklyRead']"
		[Register ("QuicklyRead")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE QuicklyRead {
			get {
				// Same lookup as ZENSAVIOChangeAreaPwd, for the QuicklyRead constant.
				var __v = _members.StaticFields.GetObjectValue ("QuicklyRead.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/field[@name='QuicklyStop']"
		[Register ("QuicklyStop")]
		public static global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE QuicklyStop {
			get {
				// Same lookup as ZENSAVIOChangeAreaPwd, for the QuicklyStop constant.
				var __v = _members.StaticFields.GetObjectValue ("QuicklyStop.Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;");
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Holds the field and method IDs for the Java enum class; every accessor in this enum
		/// resolves through it, so the class name must match the Java binary name exactly, $
		/// included.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$SLBSUBCmdCodeE", typeof (SLBSUBCmdCodeE));

		/// <summary>
		/// Returns the JNI class handle owned by the peer cache; callers must not delete it,
		/// because the cache keeps using it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base the same cache, so member lookups for this type run
		/// against the enum's own Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Together with ThresholdType, tells the runtime which binding type declares these
		/// members, so it can tell this wrapper apart from a managed subclass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return typeof (SLBSUBCmdCodeE); }
		}

		/// <summary>
		/// Wraps an existing Java constant when GetObject needs a managed peer; transfer says
		/// whether the wrapper takes over the reference. Being internal, it keeps outside code from
		/// making wrappers without a Java object.
		/// </summary>
		internal SLBSUBCmdCodeE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/method[@name='value' and count(parameter)=0]"
		[Register ("value", "()I", "")]
		public unsafe int Value ()
		{
			// Calls the Java instance method value() and returns its int; the mapping from
			// constant to number lives in Java, not here.
			return _members.InstanceMethods.InvokeAbstractInt32Method ("value.()I", this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", "")]
		public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE ValueOf (int @value)
		{
			// The argument buffer lives on the stack, so there is nothing to free, and it is valid
			// only for the duration of this call.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (@value);
			// Static call of Java valueOf(int); which constant comes back, or what happens for an
			// int that no constant uses, is decided on the Java side.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(I)Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", __args);
			// A zero handle from Java yields null from GetObject, so callers should be ready for a
			// null result.
			global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE __ret = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", "")]
		public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE ValueOf (string name)
		{
			// Copies the managed string into a new Java string held as a local reference, which
			// has to be deleted once the call returns.
			IntPtr native_name = JNIEnv.NewString (name);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// Only the Java string handle crosses JNI; the managed string itself is not
				// passed.
				__args [0] = new JniArgumentValue (native_name);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", __args);
				global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE __ret = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Deleting in finally releases the Java string even when the Java valueOf call
				// throws.
				JNIEnv.DeleteLocalRef (native_name);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBSUBCmdCodeE']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", "")]
		public static unsafe global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE[] Values ()
		{
			// Calls the Java static values() method, which returns an array of the enum's
			// constants.
			var __rm = _members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/thingmagic/SLWelverexReader$SLBSUBCmdCodeE;", null);
			// GetArray copies the Java object array into a managed array of wrappers and releases
			// the local reference; changing the managed array does not change the Java side.
			return (global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SLWelverexReader.SLBSUBCmdCodeE));
		}

	}

// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']"
	[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$SLBTaginfo", DoNotGenerateAcw=true)]
	public class SLBTaginfo : global::Java.Lang.Object {
		/// <summary>
		/// Every member call on SLBTaginfo resolves through this cache for the Java class
		/// "com/thingmagic/SLWelverexReader$SLBTaginfo".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SLWelverexReader$SLBTaginfo", typeof (SLBTaginfo));

		/// <summary>
		/// Same role as the enum's class_ref: the JNI class handle comes from the cache and is
		/// owned by it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base the cache for com/thingmagic/SLWelverexReader$SLBTaginfo, so lookups run
		/// against that class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class threshold for this record type, used with ThresholdType to recognise managed
		/// subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Returns SLBTaginfo itself; a managed subclass compares unequal to it, which is how it is
		/// told apart from a plain wrapper.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return typeof (SLBTaginfo); }
		}

		/// <summary>
		/// Wraps a Java object created elsewhere, such as one returned from a reader call; a
		/// managed subclass can chain to it to take over an existing handle.
		/// </summary>
		protected SLBTaginfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/constructor[@name='SLWelverexReader.SLBTaginfo' and count(parameter)=3 and parameter[1][@type='com.thingmagic.SLWelverexReader'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
		[Register (".ctor", "(Lcom/thingmagic/SLWelverexReader;[BI)V", "")]
		public unsafe SLBTaginfo (global::Com.Thingmagic.SLWelverexReader __self, byte[] epc, int pepclength) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The JNI signature is built from the declaring type because this is an inner
			// (non-static) Java class. Its constructor takes the enclosing SLWelverexReader as a hidden
			// first argument, so the signature reads "(Lcom/thingmagic/SLWelverexReader;[BI)V".
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[BI)V";
			// If a handle is already bound, the Java object already exists, so the constructor
			// returns without creating a second one.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

		  // Copies epc into a new Java byte[]; Java works on that copy, not on the managed array.
		  // A null epc gives no Java array.
		  IntPtr native_epc = JNIEnv.NewArray (epc);


			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null reader becomes a Java null; otherwise the reader's handle is passed as
				// the enclosing instance the Java inner-class constructor expects.
				__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_epc);
				// pepclength is passed unchanged; nothing here checks it against epc.Length.
				__args [2] = new JniArgumentValue (pepclength);
				// For this exact type, StartCreateInstance constructs the Java object in full. For
				// a managed subclass it only allocates the object, and FinishCreateInstance runs
				// the Java constructor after SetHandle has bound the peer, so calls from Java
				// during construction reach this instance.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// The Java array is copied back into epc, so any change Java made during
				// construction is seen in the caller's array; the local reference is then deleted.
				// A null epc skips both steps, as no Java array was made.
				if (epc != null) {
					JNIEnv.CopyArray (native_epc, epc);
					JNIEnv.DeleteLocalRef (native_epc);
				}
				// KeepAlive holds the reader and array until this point, so the collector cannot
				// finalise the reader and release its handle while the Java call is still using
				// it.
				GC.KeepAlive (__self);
			GC.KeepAlive (epc);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/constructor[@name='SLWelverexReader.SLBTaginfo' and count(parameter)=5 and parameter[1][@type='com.thingmagic.SLWelverexReader'] and parameter[2][@type='byte[]'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='java.lang.Object']]"
		[Register (".ctor", "(Lcom/thingmagic/SLWelverexReader;[BI[BLjava/lang/Object;)V", "")]
		public unsafe SLBTaginfo (global::Com.Thingmagic.SLWelverexReader __self, byte[] epc, int pepclength, byte[] metadata, global::Java.Lang.Object metasign) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This overload follows the same sequence with five arguments: two byte arrays, each
			// with its own Java copy and copy-back, plus a Java object.
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[BI[BLjava/lang/Object;)V";
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

		  IntPtr native_epc = JNIEnv.NewArray (epc);
		  // metadata gets its own Java array, created and later released the same way as epc.
		  IntPtr native_metadata = JNIEnv.NewArray (metadata);


			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				// As in the three-argument overload, the reader is the hidden first argument, and
				// null becomes a Java null.
				__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_epc);
				__args [2] = new JniArgumentValue (pepclength);
				__args [3] = new JniArgumentValue (native_metadata);
				// metasign has to already be a Java-backed object; its handle is passed directly,
				// with no conversion, and null becomes a Java null.
				__args [4] = new JniArgumentValue (metasign == null ? IntPtr.Zero : ((global::Java.Lang.Object) metasign).Handle);
				// Same start, bind, finish order as the three-argument constructor, for the same
				// reason.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Changes Java made to the epc copy are written back to the caller's array before
				// the reference is deleted.
				if (epc != null) {
					JNIEnv.CopyArray (native_epc, epc);
					JNIEnv.DeleteLocalRef (native_epc);
				}
				// metadata is handled apart from epc, so a null metadata skips only its own
				// copy-back and cleanup.
				if (metadata != null) {
					JNIEnv.CopyArray (native_metadata, metadata);
					JNIEnv.DeleteLocalRef (native_metadata);
				}
				// All four managed arguments stay reachable until the Java constructor has
				// returned.
				GC.KeepAlive (__self);
			GC.KeepAlive (epc);
			GC.KeepAlive (metadata);
			GC.KeepAlive (metasign);
			}
		}

		/// <summary>
		/// Caches the delegate that Java's native AntennaId binds to; it stays null until the
		/// runtime asks for it through GetAntennaIdHandler.
		/// </summary>
		static Delegate cb_AntennaId;
#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on AntennaId. The runtime calls it
		/// when it registers natives for a managed subclass, and it builds the wrapping delegate
		/// around n_AntennaId once, then reuses it.
		/// </summary>
		static Delegate GetAntennaIdHandler ()
		{
			if (cb_AntennaId == null)
				cb_AntennaId = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_AntennaId);
			return cb_AntennaId;
		}

		/// <summary>
		/// Entry point when Java calls AntennaId on an object backed by a managed subclass: it
		/// finds the managed peer for the Java this and calls the virtual method, so the override
		/// runs.
		/// </summary>
		static int n_AntennaId (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer, because the reference belongs to the caller's JNI frame and must not
			// be freed here.
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.AntennaId ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='AntennaId' and count(parameter)=0]"
		[Register ("AntennaId", "()I", "GetAntennaIdHandler")]
		public virtual unsafe int AntennaId ()
		{
			// Calls Java AntennaId(). The virtual-invoke helper switches to non-virtual dispatch
			// when this is a managed subclass, so an override that calls base reaches the Java
			// method instead of looping back through n_AntennaId.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("AntennaId.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for CRC callbacks, built on first request, as for AntennaId.
		/// </summary>
		static Delegate cb_CRC;
#pragma warning disable 0169
		static Delegate GetCRCHandler ()
		{
			// Built once through JNINativeWrapper and reused on later requests.
			if (cb_CRC == null)
				cb_CRC = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_CRC);
			return cb_CRC;
		}

		/// <summary>
		/// Callback from Java into a managed override of CRC; the short goes back to Java
		/// unchanged.
		/// </summary>
		static short n_CRC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.CRC ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='CRC' and count(parameter)=0]"
		[Register ("CRC", "()S", "GetCRCHandler")]
		public virtual unsafe short CRC ()
		{
			// The ()S signature means Java returns a short, which maps to Int16 here.
			return _members.InstanceMethods.InvokeVirtualInt16Method ("CRC.()S", this, null);
		}

		/// <summary>
		/// Cached delegate for CRCb callbacks, built on first request.
		/// </summary>
		static Delegate cb_CRCb;
#pragma warning disable 0169
		static Delegate GetCRCbHandler ()
		{
			if (cb_CRCb == null)
				cb_CRCb = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_CRCb);
			return cb_CRCb;
		}

		/// <summary>
		/// Callback from Java into a managed override of CRCb.
		/// </summary>
		static IntPtr n_CRCb (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the override's byte[] into a new Java array and returns its local reference
			// to the Java caller; a null array comes back as a Java null.
			return JNIEnv.NewArray (__this.CRCb ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='CRCb' and count(parameter)=0]"
		[Register ("CRCb", "()[B", "GetCRCbHandler")]
		public virtual unsafe byte[] CRCb ()
		{
			// Java returns a byte[] reference for CRCb().
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("CRCb.()[B", this, null);
			// GetArray copies the Java array into a new managed byte[] and frees the local
			// reference, so editing the result does not alter the Java object's data.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for EMD callbacks, built on first request.
		/// </summary>
		static Delegate cb_EMD;
#pragma warning disable 0169
		static Delegate GetEMDHandler ()
		{
			if (cb_EMD == null)
				cb_EMD = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EMD);
			return cb_EMD;
		}

		static IntPtr n_EMD (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// As with CRCb, the managed result is copied into a new Java byte[] for the caller.
			return JNIEnv.NewArray (__this.EMD ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='EMD' and count(parameter)=0]"
		[Register ("EMD", "()[B", "GetEMDHandler")]
		public virtual unsafe byte[] EMD ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("EMD.()[B", this, null);
			// Each call returns a fresh managed copy of the Java EMD array.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for EPC callbacks, built on first request.
		/// </summary>
		static Delegate cb_EPC;
#pragma warning disable 0169
		static Delegate GetEPCHandler ()
		{
			if (cb_EPC == null)
				cb_EPC = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_EPC);
			return cb_EPC;
		}

		static IntPtr n_EPC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// As with CRCb, the managed EPC array is copied into a new Java byte[] for the caller.
			return JNIEnv.NewArray (__this.EPC ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='EPC' and count(parameter)=0]"
		[Register ("EPC", "()[B", "GetEPCHandler")]
		public virtual unsafe byte[] EPC ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("EPC.()[B", this, null);
			// Each call copies the Java EPC array again, so keep the result if it is used more
			// than once.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for EPCLength callbacks, built on first request.
		/// </summary>
		static Delegate cb_EPCLength;
#pragma warning disable 0169
		static Delegate GetEPCLengthHandler ()
		{
			if (cb_EPCLength == null)
				cb_EPCLength = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_EPCLength);
			return cb_EPCLength;
		}

		static int n_EPCLength (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of EPCLength.
			return __this.EPCLength ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='EPCLength' and count(parameter)=0]"
		[Register ("EPCLength", "()I", "GetEPCLengthHandler")]
		public virtual unsafe int EPCLength ()
		{
			// Returns the int from Java EPCLength(); this wrapper does not compare it with the
			// length of EPC().
			return _members.InstanceMethods.InvokeVirtualInt32Method ("EPCLength.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for Frequency callbacks, built on first request.
		/// </summary>
		static Delegate cb_Frequency;
#pragma warning disable 0169
		static Delegate GetFrequencyHandler ()
		{
			if (cb_Frequency == null)
				cb_Frequency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Frequency);
			return cb_Frequency;
		}

		static int n_Frequency (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of Frequency.
			return __this.Frequency ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='Frequency' and count(parameter)=0]"
		[Register ("Frequency", "()I", "GetFrequencyHandler")]
		public virtual unsafe int Frequency ()
		{
			// Returns the int from Java Frequency(), with the same dispatch rule as AntennaId.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Frequency.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for PC callbacks, built on first request.
		/// </summary>
		static Delegate cb_PC;
#pragma warning disable 0169
		static Delegate GetPCHandler ()
		{
			if (cb_PC == null)
				cb_PC = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, short>) n_PC);
			return cb_PC;
		}

		static short n_PC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of PC; it returns a short, as CRC does.
			return __this.PC ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='PC' and count(parameter)=0]"
		[Register ("PC", "()S", "GetPCHandler")]
		public virtual unsafe short PC ()
		{
			// Java short result from PC(), mapped to Int16.
			return _members.InstanceMethods.InvokeVirtualInt16Method ("PC.()S", this, null);
		}

		/// <summary>
		/// Cached delegate for PCb callbacks, built on first request.
		/// </summary>
		static Delegate cb_PCb;
#pragma warning disable 0169
		static Delegate GetPCbHandler ()
		{
			if (cb_PCb == null)
				cb_PCb = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_PCb);
			return cb_PCb;
		}

		static IntPtr n_PCb (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed array is copied into a new Java byte[] for the Java caller.
			return JNIEnv.NewArray (__this.PCb ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='PCb' and count(parameter)=0]"
		[Register ("PCb", "()[B", "GetPCbHandler")]
		public virtual unsafe byte[] PCb ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("PCb.()[B", this, null);
			// Each call returns a fresh managed copy of the Java PCb array.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for Rssi callbacks, built on first request.
		/// </summary>
		static Delegate cb_Rssi;
#pragma warning disable 0169
		static Delegate GetRssiHandler ()
		{
			if (cb_Rssi == null)
				cb_Rssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Rssi);
			return cb_Rssi;
		}

		static int n_Rssi (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of Rssi.
			return __this.Rssi ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='Rssi' and count(parameter)=0]"
		[Register ("Rssi", "()I", "GetRssiHandler")]
		public virtual unsafe int Rssi ()
		{
			// Returns the int from Java Rssi(), with the same dispatch rule as AntennaId.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Rssi.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for TagReadCount callbacks, built on first request.
		/// </summary>
		static Delegate cb_TagReadCount;
#pragma warning disable 0169
		static Delegate GetTagReadCountHandler ()
		{
			if (cb_TagReadCount == null)
				cb_TagReadCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_TagReadCount);
			return cb_TagReadCount;
		}

		static int n_TagReadCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of TagReadCount.
			return __this.TagReadCount ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='TagReadCount' and count(parameter)=0]"
		[Register ("TagReadCount", "()I", "GetTagReadCountHandler")]
		public virtual unsafe int TagReadCount ()
		{
			// Returns the int from Java TagReadCount().
			return _members.InstanceMethods.InvokeVirtualInt32Method ("TagReadCount.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for Timestamp callbacks, built on first request.
		/// </summary>
		static Delegate cb_Timestamp;
#pragma warning disable 0169
		static Delegate GetTimestampHandler ()
		{
			if (cb_Timestamp == null)
				cb_Timestamp = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Timestamp);
			return cb_Timestamp;
		}

		static int n_Timestamp (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTaginfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTaginfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of Timestamp.
			return __this.Timestamp ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTaginfo']/method[@name='Timestamp' and count(parameter)=0]"
		[Register ("Timestamp", "()I", "GetTimestampHandler")]
		public virtual unsafe int Timestamp ()
		{
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Timestamp.()I", this, null);
		}

	}

// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']"
	[global::Android.Runtime.Register ("com/thingmagic/SLWelverexReader$SLBTagsInvenInfo", DoNotGenerateAcw=true)]
	public partial class SLBTagsInvenInfo : global::Java.Lang.Object {
		/// <summary>
		/// JNI class handle for com/thingmagic/SLWelverexReader$SLBTagsInvenInfo, owned by the peer
		/// cache.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base this class's member cache, so lookups run against the inventory class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Class threshold for the inventory type, used with ThresholdType to recognise managed
		/// subclasses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Returns SLBTagsInvenInfo itself, so a managed subclass compares unequal to it.
			get { return typeof (SLBTagsInvenInfo); }
		}

		/// <summary>
		/// Wraps an existing Java inventory object; a managed subclass can chain to it.
		/// </summary>
		protected SLBTagsInvenInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']/constructor[@name='SLWelverexReader.SLBTagsInvenInfo' and count(parameter)=2 and parameter[1][@type='com.thingmagic.SLWelverexReader'] and parameter[2][@type='byte[]']]"
		[Register (".ctor", "(Lcom/thingmagic/SLWelverexReader;[B)V", "")]
		public unsafe SLBTagsInvenInfo (global::Com.Thingmagic.SLWelverexReader __self, byte[] data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This is again an inner-class constructor, so the enclosing reader comes first in the
			// signature "(Lcom/thingmagic/SLWelverexReader;[B)V".
			string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[B)V";
			// If a handle is already bound, the Java object already exists, so no second one is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

		  // Copies data into a new Java byte[]; a null data gives no array and is passed as a Java
		  // null.
		  IntPtr native_data = JNIEnv.NewArray (data);


			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// The reader handle, or a Java null, is the hidden enclosing-instance argument.
				__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_data);
				// Same start, bind, finish order as the SLBTaginfo constructors, so callbacks
				// during Java construction already find this peer.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				// Writes any change Java made to the copy back into data, then deletes the local
				// reference; this is skipped when data is null.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps the reader and the array reachable until the Java constructor has
				// returned.
				GC.KeepAlive (__self);
			GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Cached delegate for Count callbacks, built on first request through GetCountHandler.
		/// </summary>
		static Delegate cb_Count;
#pragma warning disable 0169
		static Delegate GetCountHandler ()
		{
			if (cb_Count == null)
				cb_Count = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_Count);
			return cb_Count;
		}

		/// <summary>
		/// Callback from Java into a managed override of Count.
		/// </summary>
		static int n_Count (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.Count ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']/method[@name='Count' and count(parameter)=0]"
		[Register ("Count", "()I", "GetCountHandler")]
		public virtual unsafe int Count ()
		{
			// Returns the int from Java Count(), with non-virtual dispatch when this is a managed
			// subclass.
			return _members.InstanceMethods.InvokeVirtualInt32Method ("Count.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for ReadData callbacks, built on first request.
		/// </summary>
		static Delegate cb_ReadData;
#pragma warning disable 0169
		static Delegate GetReadDataHandler ()
		{
			if (cb_ReadData == null)
				cb_ReadData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReadData);
			return cb_ReadData;
		}

		static IntPtr n_ReadData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed ReadData result into a new Java byte[]; null becomes a Java null.
			return JNIEnv.NewArray (__this.ReadData ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']/method[@name='ReadData' and count(parameter)=0]"
		[Register ("ReadData", "()[B", "GetReadDataHandler")]
		public virtual unsafe byte[] ReadData ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadData.()[B", this, null);
			// Each call returns a new managed copy of the Java array and frees the local
			// reference.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for ReadEpc callbacks, built on first request.
		/// </summary>
		static Delegate cb_ReadEpc;
#pragma warning disable 0169
		static Delegate GetReadEpcHandler ()
		{
			if (cb_ReadEpc == null)
				cb_ReadEpc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReadEpc);
			return cb_ReadEpc;
		}

		static IntPtr n_ReadEpc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed ReadEpc result into a new Java byte[] for the caller.
			return JNIEnv.NewArray (__this.ReadEpc ());
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']/method[@name='ReadEpc' and count(parameter)=0]"
		[Register ("ReadEpc", "()[B", "GetReadEpcHandler")]
		public virtual unsafe byte[] ReadEpc ()
		{
			var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("ReadEpc.()[B", this, null);
			// Each call copies the Java array again, so keep the result if it is needed more than
			// once.
			return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Cached delegate for ReadOption callbacks, built on first request.
		/// </summary>
		static Delegate cb_ReadOption;
#pragma warning disable 0169
		static Delegate GetReadOptionHandler ()
		{
			if (cb_ReadOption == null)
				cb_ReadOption = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_ReadOption);
			return cb_ReadOption;
		}

		static int n_ReadOption (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Callback from Java into a managed override of ReadOption.
			return __this.ReadOption ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SLWelverexReader.SLBTagsInvenInfo']/method[@name='ReadOption' and count(parameter)=0]"
		[Register ("ReadOption", "()I", "GetReadOptionHandler")]
		public virtual unsafe int ReadOption ()
		{
			// Returns the int from Java ReadOption().
			return _members.InstanceMethods.InvokeVirtualInt32Method ("ReadOption.()I", this, null);
		}

		/// <summary>
		/// Cached delegate for ReadPc callbacks, built on first request.
		/// </summary>
		static Delegate cb_ReadPc;
#pragma warning disable 0169
		static Delegate GetReadPcHandler ()
		{
			if (cb_ReadPc == null)
				cb_ReadPc = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_ReadPc);
			return cb_ReadPc;
		}

		static IntPtr n_ReadPc (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SLWelverexReader.SLBTagsInvenInfo> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the managed ReadPc result into a new Java byte[]; a null array comes back as
			// a Java null.
			return JNIEnv.NewArray (__this.ReadPc ());
		}
#pragma warning restore 0169

		static Delegate cb_getTag_I;

	}
}
}
