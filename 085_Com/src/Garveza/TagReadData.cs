/*
 * Binds a Java class so that managed code can build it and read its fields through JNI, and so
 * that a Java-side call can reach a managed override. Each accessor has three parts. The first is
 * a public virtual method that calls the Java method by its "name.signature" key through the
 * shared _members table. The second is a static n_ callback that turns a Java call back into that
 * virtual method. The third is a lazily cached delegate wrapping that callback, named by the third
 * argument of the Register attribute. The constructor copies its byte arrays into Java arrays,
 * creates the Java object, and then copies those arrays back into the caller's managed arrays.
 * Returned Java arrays, strings and objects become managed copies or wrappers, and the wrapper
 * takes over each returned local reference.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']"
	[global::Android.Runtime.Register ("com/garveza/TagReadData", DoNotGenerateAcw=true)]
	public class TagReadData : global::Java.Lang.Object {
		/// <java-name>
		/// AData
		/// </java-name>
		static Delegate cb_AData;
#pragma warning disable 0169
		/// <summary>
		/// Builds the delegate for n_AData on first request and reuses it afterwards;
		/// JNINativeWrapper.CreateDelegate wraps the static method so it can be used as a JNI
		/// native entry point.
		/// </summary>
		static Delegate GetADataHandler ()
		{
			// The check is not locked, so two threads may both build a delegate. Either one works,
			// because both wrap the same static method.
			if (cb_AData == null)
				cb_AData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AData);
			return cb_AData;
		}

		/// <summary>
		/// Entry point for a Java call to AData. jnienv is the calling thread's JNI environment,
		/// and native__this is the Java object the call was made on.
		/// </summary>
		static IntPtr n_AData (IntPtr jnienv, IntPtr native__this)
		{
			// The caller keeps ownership of native__this, hence DoNotTransfer. GetObject maps the
			// Java reference to its managed peer so that the virtual AData, including any
			// override, runs.
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed byte[] is copied into a new Java byte array, and its local reference is
			// returned to Java as the method result.
			return JNIEnv.NewArray (__this.AData ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// Antenna
		/// </java-name>
		static Delegate cb_Antenna;
#pragma warning disable 0169
		/// <summary>
		/// Same lazy caching as the other handlers, but the delegate type takes the int-returning
		/// marshal shape.
		/// </summary>
		static Delegate GetAntennaHandler ()
		{
			if (cb_Antenna == null)
				cb_Antenna = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Antenna);
			return cb_Antenna;
		}

		static int n_Antenna (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// An int crosses JNI by value, so the result is returned as is, without creating any
			// reference.
			return __this.Antenna ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// CRC
		/// </java-name>
		static Delegate cb_CRC;
#pragma warning disable 0169
		static Delegate GetCRCHandler ()
		{
			if (cb_CRC == null)
				cb_CRC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CRC);
			return cb_CRC;
		}

		/// <summary>
		/// Java call into CRC; the returned bytes are copied into a new Java array just as n_AData
		/// does.
		/// </summary>
		static IntPtr n_CRC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.CRC ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// EPCHexstr
		/// </java-name>
		static Delegate cb_EPCHexstr;
#pragma warning disable 0169
		static Delegate GetEPCHexstrHandler ()
		{
			if (cb_EPCHexstr == null)
				cb_EPCHexstr = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EPCHexstr);
			return cb_EPCHexstr;
		}

		static IntPtr n_EPCHexstr (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The .NET string is converted into a new Java string, and its local reference becomes
			// the return value.
			return JNIEnv.NewString (__this.EPCHexstr ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// EPCbytes
		/// </java-name>
		static Delegate cb_EPCbytes;
#pragma warning disable 0169
		static Delegate GetEPCbytesHandler ()
		{
			if (cb_EPCbytes == null)
				cb_EPCbytes = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_EPCbytes);
			return cb_EPCbytes;
		}

		static IntPtr n_EPCbytes (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.EPCbytes ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// Frequency
		/// </java-name>
		static Delegate cb_Frequency;
#pragma warning disable 0169
		static Delegate GetFrequencyHandler ()
		{
			if (cb_Frequency == null)
				cb_Frequency = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_Frequency);
			return cb_Frequency;
		}

		/// <summary>
		/// Returns the managed Frequency result directly as a JNI int.
		/// </summary>
		static int n_Frequency (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.Frequency ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// PC
		/// </java-name>
		static Delegate cb_PC;
#pragma warning disable 0169
		static Delegate GetPCHandler ()
		{
			if (cb_PC == null)
				cb_PC = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_PC);
			return cb_PC;
		}

		static IntPtr n_PC (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.NewArray (__this.PC ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// RSSI
		/// </java-name>
		static Delegate cb_RSSI;
#pragma warning disable 0169
		static Delegate GetRSSIHandler ()
		{
			if (cb_RSSI == null)
				cb_RSSI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_RSSI);
			return cb_RSSI;
		}

		static int n_RSSI (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The RSSI value passes through unchanged, as an int with no conversion.
			return __this.RSSI ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// ReadCount
		/// </java-name>
		static Delegate cb_ReadCount;
#pragma warning disable 0169
		static Delegate GetReadCountHandler ()
		{
			if (cb_ReadCount == null)
				cb_ReadCount = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReadCount);
			return cb_ReadCount;
		}

		static int n_ReadCount (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ReadCount ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// ReadOffTime
		/// </java-name>
		static Delegate cb_ReadOffTime;
#pragma warning disable 0169
		static Delegate GetReadOffTimeHandler ()
		{
			if (cb_ReadOffTime == null)
				cb_ReadOffTime = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ReadOffTime);
			return cb_ReadOffTime;
		}

		static int n_ReadOffTime (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The ReadOffTime value is returned as an int by value.
			return __this.ReadOffTime ();
		}
#pragma warning restore 0169

		/// <java-name>
		/// TData
		/// </java-name>
		static Delegate cb_TData;
#pragma warning disable 0169
		static Delegate GetTDataHandler ()
		{
			if (cb_TData == null)
				cb_TData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TData);
			return cb_TData;
		}

		static IntPtr n_TData (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle gives Java a local reference to the TagData object's Java side, not
			// the managed wrapper itself.
			return JNIEnv.ToLocalJniHandle (__this.TData ());
		}
#pragma warning restore 0169

		/// <java-name>
		/// Time
		/// </java-name>
		static Delegate cb_Time;
#pragma warning disable 0169
		static Delegate GetTimeHandler ()
		{
			if (cb_Time == null)
				cb_Time = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Time);
			return cb_Time;
		}

		static IntPtr n_Time (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.TagReadData __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.TagReadData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Hands back a local reference to the Java Date object behind the managed result.
			return JNIEnv.ToLocalJniHandle (__this.Time ());
		}
#pragma warning restore 0169

		/// <summary>
		/// One table for the Java class, shared by every instance. It looks up the class and method
		/// IDs and caches them under keys such as "AData.()[B".
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/TagReadData", typeof (TagReadData));
		/// <summary>
		/// The raw class handle from the same table; new hides the base member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the Java.Lang.Object base this class's member table, so that base operations
		/// resolve against this Java class.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Tells the base class which Java class this wrapper corresponds to.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// The managed type registered for the Java class, taken from the same table as
		/// ThresholdClass.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer decides whether the wrapper takes over
		/// javaReference (for example TransferLocalRef) or leaves it with the caller
		/// (DoNotTransfer).
		/// </summary>
		protected TagReadData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/constructor[@name='TagReadData' and count(parameter)=7 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='long'] and parameter[7][@type='byte[]']]"
		[Register (".ctor", "([BIIIIJ[B)V", "")]
		public unsafe TagReadData (byte[] epc, int ant, int count, int rssi, int fre, long time, byte[] data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means a Java object is already attached to this instance, so
			// creating a second one is skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Both arrays are copied into new Java arrays before the call, because JNI cannot pass
			// a managed byte[] directly.
			IntPtr native_epc = JNIEnv.NewArray (epc);
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				// Seven slots, filled in the order the signature sets: epc, then ant, count, rssi
				// and fre as ints, time as the long (J), and finally data.
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				__args [0] = new JniArgumentValue (native_epc);
				__args [1] = new JniArgumentValue (ant);
				__args [2] = new JniArgumentValue (count);
				__args [3] = new JniArgumentValue (rssi);
				__args [4] = new JniArgumentValue (fre);
				__args [5] = new JniArgumentValue (time);
				__args [6] = new JniArgumentValue (native_data);
				// Creation happens in two steps. This step creates the Java object, passing the
				// instance's actual type so that a subclass can be taken into account.
				var __r = _members.InstanceMethods.StartCreateInstance ("([BIIIIJ[B)V", GetType (), __args);
				// The wrapper must own its handle before FinishCreateInstance, which runs the Java
				// constructor on this object. TransferLocalRef hands over the local reference that
				// StartCreateInstance returned.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the matching Java constructor with the same signature and the same argument
				// buffer.
				_members.InstanceMethods.FinishCreateInstance ("([BIIIIJ[B)V", this, __args);
			} finally {
				// Runs even if construction throws. The Java constructor may have written into the
				// arrays, so CopyArray copies those bytes back into epc before its local reference
				// is freed.
				if (epc != null) {
					JNIEnv.CopyArray (native_epc, epc);
					JNIEnv.DeleteLocalRef (native_epc);
				}
				// The same write-back and release are done for data; a null array skips both
				// steps.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// Keeps both managed arrays reachable until the copy-back above has finished.
				GC.KeepAlive (epc);
				GC.KeepAlive (data);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='AData' and count(parameter)=0]"
		[Register ("AData", "()[B", "GetADataHandler")]
		public virtual unsafe byte[] AData ()
		{
			// The key that _members uses to find and cache the Java method ID, written as the
			// method name, a dot, then its JNI signature.
			const string __id = "AData.()[B";
			try {
				// Calls the Java method virtually on this object with no arguments (null) and gets
				// a reference to the returned array.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Copies the Java array into a new managed byte[] and, per TransferLocalRef,
				// releases the local reference. For example, a returned 4-byte Java array comes
				// back as a separate byte[4], and changing it does not touch the Java array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='Antenna' and count(parameter)=0]"
		[Register ("Antenna", "()I", "GetAntennaHandler")]
		public virtual unsafe int Antenna ()
		{
			const string __id = "Antenna.()I";
			try {
				// An int result needs no reference management, so it is returned directly.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='CRC' and count(parameter)=0]"
		[Register ("CRC", "()[B", "GetCRCHandler")]
		public virtual unsafe byte[] CRC ()
		{
			const string __id = "CRC.()[B";
			try {
				// Same pattern as AData: a virtual call returning a Java byte array, which is then
				// copied out.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='EPCHexstr' and count(parameter)=0]"
		[Register ("EPCHexstr", "()Ljava/lang/String;", "GetEPCHexstrHandler")]
		public virtual unsafe string EPCHexstr ()
		{
			const string __id = "EPCHexstr.()Ljava/lang/String;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the returned Java string into a .NET string and releases the local
				// reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='EPCbytes' and count(parameter)=0]"
		[Register ("EPCbytes", "()[B", "GetEPCbytesHandler")]
		public virtual unsafe byte[] EPCbytes ()
		{
			const string __id = "EPCbytes.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// The EPCbytes array arrives as a managed copy; each call produces a fresh array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='Frequency' and count(parameter)=0]"
		[Register ("Frequency", "()I", "GetFrequencyHandler")]
		public virtual unsafe int Frequency ()
		{
			const string __id = "Frequency.()I";
			try {
				// Virtual int call; an override on the Java side is honored.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='PC' and count(parameter)=0]"
		[Register ("PC", "()[B", "GetPCHandler")]
		public virtual unsafe byte[] PC ()
		{
			const string __id = "PC.()[B";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// PC is returned as a copied byte[], as are the other array accessors.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='RSSI' and count(parameter)=0]"
		[Register ("RSSI", "()I", "GetRSSIHandler")]
		public virtual unsafe int RSSI ()
		{
			const string __id = "RSSI.()I";
			try {
				// Returns the Java int as is.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='ReadCount' and count(parameter)=0]"
		[Register ("ReadCount", "()I", "GetReadCountHandler")]
		public virtual unsafe int ReadCount ()
		{
			const string __id = "ReadCount.()I";
			try {
				// ReadCount comes back by value, with no handle to release.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='ReadOffTime' and count(parameter)=0]"
		[Register ("ReadOffTime", "()I", "GetReadOffTimeHandler")]
		public virtual unsafe int ReadOffTime ()
		{
			const string __id = "ReadOffTime.()I";
			try {
				// The int result of ReadOffTime is returned unchanged.
				var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='TData' and count(parameter)=0]"
		[Register ("TData", "()Lcom/garveza/TagData;", "GetTDataHandler")]
		public virtual unsafe global::Com.Garveza.TagData TData ()
		{
			const string __id = "TData.()Lcom/garveza/TagData;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetObject reuses an existing managed wrapper for the returned Java object or
				// creates a TagData wrapper, which takes over the local reference.
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='TagReadData']/method[@name='Time' and count(parameter)=0]"
		[Register ("Time", "()Ljava/util/Date;", "GetTimeHandler")]
		public virtual unsafe global::Java.Util.Date Time ()
		{
			const string __id = "Time.()Ljava/util/Date;";
			try {
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Wraps the returned Java object as Java.Util.Date, taking ownership of its local
				// reference in the same way as TData.
				return global::Java.Lang.Object.GetObject<global::Java.Util.Date> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
			}
		}

	}
}
