/*
 * Exposes a set of Java reader commands on SerialReader so managed code can call them, and so Java
 * can call back into managed overrides of them. Each command has three parts. A static Get…Handler
 * builds a delegate once and caches it. A static n_ callback, wrapped by that delegate, turns raw
 * JNI handles back into managed objects and then calls the public virtual method. The public
 * method packs its arguments into a stack buffer and invokes the Java method, identified by its
 * name plus JNI signature, through the shared _members table. Byte arrays are copied back after
 * each call, and CmdMultiProtocolSearch and its two helpers are the only members here without
 * ObsoleteAttribute.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {

	public partial class SerialReader : global::Com.Thingmagic.Reader {

		/// <summary>
		/// Forwards three plain ints to the Java cmdHiggs3BlockReadLock. No JNI references are
		/// created or handed over, so nothing needs releasing or keeping alive afterwards.
		/// </summary>
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdHiggs3BlockReadLock", "(III)V", "GetCmdHiggs3BlockReadLock_IIIHandler")]
		public virtual unsafe void CmdHiggs3BlockReadLock (int timeout, int accessPassword, int lockBits)
		{
			// The id joins the Java method name to its JNI signature. "(III)V" means three int
			// parameters and a void return. This string is the key given to _members to pick the
			// Java method, so it must match the Java declaration exactly.
			const string __id = "cmdHiggs3BlockReadLock.(III)V";
			try {
				// The stack buffer has one slot per Java parameter, filled in the order the
				// signature lists them. A wrong count or order would hand values to the wrong Java
				// parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (accessPassword);
				__args [2] = new JniArgumentValue (lockBits);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Creates the marshalling delegate on first request and returns the cached one afterwards.
		/// The delegate type name spells out the native shape: two pointers (JNI environment and
		/// Java this), five ints, one reference, and a void return. This matches
		/// n_CmdHiggs3FastLoadImage_IIIIIarrayB parameter for parameter.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdHiggs3FastLoadImage_IIIIIarrayBHandler ()
		{
			if (cb_cmdHiggs3FastLoadImage_IIIIIarrayB == null)
				cb_cmdHiggs3FastLoadImage_IIIIIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIIL_V) n_CmdHiggs3FastLoadImage_IIIIIarrayB);
			return cb_cmdHiggs3FastLoadImage_IIIIIarrayB;
		}

		/// <summary>
		/// Runs when Java invokes cmdHiggs3FastLoadImage on an object whose managed peer is a
		/// SerialReader. It converts the handles, calls the managed method, and then pushes any
		/// array changes back to Java.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdHiggs3FastLoadImage_IIIIIarrayB (IntPtr jnienv, IntPtr native__this, int timeout, int currentAccessPassword, int accessPassword, int killPassword, int pcWord, IntPtr native_EPC)
		{
			// DoNotTransfer leaves ownership of the JNI reference with the Java caller, so this
			// callback does not release it.
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java byte array into a managed byte[], so the managed method works on its
			// own copy rather than on Java memory.
			byte[] EPC = (byte[]) JNIEnv.GetArray (native_EPC, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// The call is virtual, so a managed subclass override runs here instead of the Java
			// implementation.
			__this.CmdHiggs3FastLoadImage (timeout, currentAccessPassword, accessPassword, killPassword, pcWord, EPC);
			// Writes the managed copy back into the Java array so the Java caller sees any edits
			// the managed method made. When EPC is null there is nothing to update.
			if (EPC != null)
				JNIEnv.CopyArray (EPC, native_EPC);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdHiggs3FastLoadImage' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='byte[]']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdHiggs3FastLoadImage", "(IIIII[B)V", "GetCmdHiggs3FastLoadImage_IIIIIarrayBHandler")]
		public virtual unsafe void CmdHiggs3FastLoadImage (int timeout, int currentAccessPassword, int accessPassword, int killPassword, int pcWord, byte[] EPC)
		{
			// "(IIIII[B)V" means five ints followed by a byte array ("[B"), with a void return.
			const string __id = "cmdHiggs3FastLoadImage.(IIIII[B)V";
			// The Java copy of EPC is created before the try block, so the finally block can
			// always copy it back and release it.
			IntPtr native_EPC = JNIEnv.NewArray (EPC);
			try {
				// There are six slots: indexes 0 to 4 take the ints in signature order, for
				// example timeout in slot 0 and pcWord in slot 4. Slot 5 carries the array handle.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (currentAccessPassword);
				__args [2] = new JniArgumentValue (accessPassword);
				__args [3] = new JniArgumentValue (killPassword);
				__args [4] = new JniArgumentValue (pcWord);
				__args [5] = new JniArgumentValue (native_EPC);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// This runs whether the Java call returns or throws. For a non-null EPC, whatever
				// Java wrote into the array is copied into EPC first, and only then is the local
				// reference deleted. Reversing the two steps would read through a released handle.
				// For a null EPC neither step runs.
				if (EPC != null) {
					JNIEnv.CopyArray (native_EPC, EPC);
					JNIEnv.DeleteLocalRef (native_EPC);
				}

				// Keeps EPC reachable until the Java call and the copy-back have both finished.
				GC.KeepAlive (EPC);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdHiggs3LoadImage. It has the same native shape as the
		/// fast-load image handler: two pointers, five ints, one array reference, and a void
		/// return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdHiggs3LoadImage_IIIIIarrayBHandler ()
		{
			if (cb_cmdHiggs3LoadImage_IIIIIarrayB == null)
				cb_cmdHiggs3LoadImage_IIIIIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIIIL_V) n_CmdHiggs3LoadImage_IIIIIarrayB);
			return cb_cmdHiggs3LoadImage_IIIIIarrayB;
		}

		/// <summary>
		/// Follows the same inbound path as the fast-load image callback, with EPCAndUserData as
		/// the only array that round-trips.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdHiggs3LoadImage_IIIIIarrayB (IntPtr jnienv, IntPtr native__this, int timeout, int currentAccessPassword, int accessPassword, int killPassword, int pcWord, IntPtr native_EPCAndUserData)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The managed method receives a copy of the Java array. Its changes reach Java only
			// through the copy-back below.
			byte[] EPCAndUserData = (byte[]) JNIEnv.GetArray (native_EPCAndUserData, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.CmdHiggs3LoadImage (timeout, currentAccessPassword, accessPassword, killPassword, pcWord, EPCAndUserData);
			// Pushes managed edits back into the caller's Java array, and is skipped when the
			// conversion produced null.
			if (EPCAndUserData != null)
				JNIEnv.CopyArray (EPCAndUserData, native_EPCAndUserData);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdHiggs3LoadImage' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='byte[]']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdHiggs3LoadImage", "(IIIII[B)V", "GetCmdHiggs3LoadImage_IIIIIarrayBHandler")]
		public virtual unsafe void CmdHiggs3LoadImage (int timeout, int currentAccessPassword, int accessPassword, int killPassword, int pcWord, byte[] EPCAndUserData)
		{
			// This has the same signature shape as cmdHiggs3FastLoadImage: five ints, then a byte
			// array, with a void return.
			const string __id = "cmdHiggs3LoadImage.(IIIII[B)V";
			// Allocated outside the try so the finally block can rely on the handle whenever the
			// array was non-null.
			IntPtr native_EPCAndUserData = JNIEnv.NewArray (EPCAndUserData);
			try {
				// Argument order mirrors the signature. currentAccessPassword goes in slot 1 and
				// killPassword in slot 3, and the array handle sits last in slot 5.
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (currentAccessPassword);
				__args [2] = new JniArgumentValue (accessPassword);
				__args [3] = new JniArgumentValue (killPassword);
				__args [4] = new JniArgumentValue (pcWord);
				__args [5] = new JniArgumentValue (native_EPCAndUserData);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies Java-side edits into EPCAndUserData before releasing the local reference.
				// The order matters because the handle is invalid once deleted.
				if (EPCAndUserData != null) {
					JNIEnv.CopyArray (native_EPCAndUserData, EPCAndUserData);
					JNIEnv.DeleteLocalRef (native_EPCAndUserData);
				}

				// Prevents the managed array from being collected while the Java side may still be
				// using its copy.
				GC.KeepAlive (EPCAndUserData);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdIso180006bLockTag. Its shape is two pointers, two ints, one
		/// object reference (the filter), and a void return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdIso180006bLockTag_IILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdIso180006bLockTag_IILcom_thingmagic_TagFilter_ == null)
				cb_cmdIso180006bLockTag_IILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_V) n_CmdIso180006bLockTag_IILcom_thingmagic_TagFilter_);
			return cb_cmdIso180006bLockTag_IILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Inbound entry for cmdIso180006bLockTag. No arrays are involved, so nothing is copied
		/// back after the managed call.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdIso180006bLockTag_IILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, int address, IntPtr native_filter)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Resolves the filter handle to its managed ITagFilter peer without taking over the
			// JNI reference.
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			__this.CmdIso180006bLockTag (timeout, address, filter);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdIso180006bLockTag' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='com.thingmagic.TagFilter']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdIso180006bLockTag", "(IILcom/thingmagic/TagFilter;)V", "GetCmdIso180006bLockTag_IILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdIso180006bLockTag (int timeout, int address, global::Com.Thingmagic.ITagFilter filter)
		{
			// "Lcom/thingmagic/TagFilter;" is the JNI form of an object parameter of that Java
			// type, listed after the two ints.
			const string __id = "cmdIso180006bLockTag.(IILcom/thingmagic/TagFilter;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (address);
				// A null filter is sent as a zero handle, which Java receives as null. Otherwise
				// the cast to Java.Lang.Object must succeed to obtain the peer handle, so a filter
				// that is not a Java.Lang.Object throws InvalidCastException before the call.
				__args [2] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the filter alive until the Java call returns, so the handle placed in slot
				// 2 stays valid.
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdIso180006bReadTagData. Its shape is two pointers, three ints,
		/// one reference, and a reference return (the byte array).
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_ == null)
				cb_cmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIL_L) n_CmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_);
			return cb_cmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Returns an IntPtr because Java expects a byte[] back. The managed result is turned into
		/// a new Java array, whose handle is the return value.
		/// </summary>
		[System.ObsoleteAttribute]
		static IntPtr n_CmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, int address, int length, IntPtr native_filter)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			// The managed method's byte[] result is copied into a freshly created Java array.
			return JNIEnv.NewArray (__this.CmdIso180006bReadTagData (timeout, address, length, filter));
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdIso180006bReadTagData' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='com.thingmagic.TagFilter']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdIso180006bReadTagData", "(IIILcom/thingmagic/TagFilter;)[B", "GetCmdIso180006bReadTagData_IIILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe byte[] CmdIso180006bReadTagData (int timeout, int address, int length, global::Com.Thingmagic.ITagFilter filter)
		{
			// "[B" after the closing parenthesis means the Java method returns a byte array.
			const string __id = "cmdIso180006bReadTagData.(IIILcom/thingmagic/TagFilter;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (address);
				__args [2] = new JniArgumentValue (length);
				__args [3] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				// The object-returning invoke yields a reference to the Java byte array that the
				// reader produced.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// TransferLocalRef gives that local reference to GetArray, which copies the
				// contents into a managed byte[] and takes over releasing the reference, so no
				// separate DeleteLocalRef is needed.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Runs even when the Java call throws, keeping the filter reachable for the whole
				// call.
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdIso180006bWriteTagData. Its shape is two pointers, two ints,
		/// two references (data array, then filter), and a void return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_ == null)
				cb_cmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIILL_V) n_CmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_);
			return cb_cmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Converts both the data array and the filter before calling the managed method. Only data
		/// needs copying back, since the filter is passed by handle.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, int address, IntPtr native_data, IntPtr native_filter)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			__this.CmdIso180006bWriteTagData (timeout, address, data, filter);
			// Reflects any managed changes to data into the Java caller's array, and is skipped
			// for a null array.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdIso180006bWriteTagData' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='com.thingmagic.TagFilter']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdIso180006bWriteTagData", "(II[BLcom/thingmagic/TagFilter;)V", "GetCmdIso180006bWriteTagData_IIarrayBLcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdIso180006bWriteTagData (int timeout, int address, byte[] data, global::Com.Thingmagic.ITagFilter filter)
		{
			// "(II[BLcom/thingmagic/TagFilter;)V" means two ints, a byte array, then a TagFilter
			// object.
			const string __id = "cmdIso180006bWriteTagData.(II[BLcom/thingmagic/TagFilter;)V";
			// Creates the Java copy of data before the try, mirroring the image-loading methods.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (address);
				// The array handle goes in slot 2 and the filter handle in slot 3. Swapping them
				// would pass a byte array where Java expects a TagFilter.
				__args [2] = new JniArgumentValue (native_data);
				__args [3] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copy-back precedes deletion for the same reason as in the image methods. Both
				// steps run only when data was non-null.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}

				// Both the array and the filter stay reachable until after the call and the
				// copy-back.
				GC.KeepAlive (data);
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdKillTag. Its shape matches cmdIso180006bLockTag: two ints and
		/// one filter reference, with a void return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdKillTag_IILcom_thingmagic_TagFilter_Handler ()
		{
			if (cb_cmdKillTag_IILcom_thingmagic_TagFilter_ == null)
				cb_cmdKillTag_IILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIL_V) n_CmdKillTag_IILcom_thingmagic_TagFilter_);
			return cb_cmdKillTag_IILcom_thingmagic_TagFilter_;
		}

		/// <summary>
		/// Inbound entry for cmdKillTag. The kill password arrives as a plain int, and the filter
		/// is resolved to its managed peer.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdKillTag_IILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, int killPassword, IntPtr native_filter)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.ITagFilter filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
			__this.CmdKillTag (timeout, killPassword, filter);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdKillTag' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='com.thingmagic.TagFilter']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdKillTag", "(IILcom/thingmagic/TagFilter;)V", "GetCmdKillTag_IILcom_thingmagic_TagFilter_Handler")]
		public virtual unsafe void CmdKillTag (int timeout, int killPassword, global::Com.Thingmagic.ITagFilter filter)
		{
			// This has the same signature shape as cmdIso180006bLockTag, but the second int is the
			// kill password.
			const string __id = "cmdKillTag.(IILcom/thingmagic/TagFilter;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (killPassword);
				// A null filter becomes a zero handle. Otherwise the filter's Java peer handle is
				// sent.
				__args [2] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the filter alive until the Java call has finished with its handle.
				GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdModifyFlash. Its shape is two pointers, four ints, one array
		/// reference, one more int, and a void return, mirroring the position of data between
		/// length and offset.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdModifyFlash_IIIIarrayBIHandler ()
		{
			if (cb_cmdModifyFlash_IIIIarrayBI == null)
				cb_cmdModifyFlash_IIIIarrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIILI_V) n_CmdModifyFlash_IIIIarrayBI);
			return cb_cmdModifyFlash_IIIIarrayBI;
		}

		/// <summary>
		/// Inbound entry for cmdModifyFlash. The array is the only argument that needs conversion
		/// and copy-back.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdModifyFlash_IIIIarrayBI (IntPtr jnienv, IntPtr native__this, int sector, int address, int password, int length, IntPtr native_data, int offset)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			__this.CmdModifyFlash (sector, address, password, length, data, offset);
			// Copies managed edits to data back into the Java array when there is one.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdModifyFlash' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='byte[]'] and parameter[6][@type='int']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdModifyFlash", "(IIII[BI)V", "GetCmdModifyFlash_IIIIarrayBIHandler")]
		public virtual unsafe void CmdModifyFlash (int sector, int address, int password, int length, byte[] data, int offset)
		{
			// "(IIII[BI)V" puts the byte array fifth, between four leading ints and a trailing
			// int.
			const string __id = "cmdModifyFlash.(IIII[BI)V";
			// Java-side copy of data, created before the try so the finally block can release it.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (sector);
				__args [1] = new JniArgumentValue (address);
				__args [2] = new JniArgumentValue (password);
				__args [3] = new JniArgumentValue (length);
				// Slot 4 carries the array handle and slot 5 the offset. length and offset go to
				// Java unchanged.
				__args [4] = new JniArgumentValue (native_data);
				__args [5] = new JniArgumentValue (offset);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies Java-side changes into data and then releases the local reference, only
				// when data is non-null.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}

				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdMultiProtocolSearch. Its shape is two pointers, an int, two
		/// references (map and metadata flags), two ints, one reference (the list), and a void
		/// return.
		/// </summary>
		static Delegate GetCmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_Handler ()
		{
			if (cb_cmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_ == null)
				cb_cmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLIIL_V) n_CmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_);
			return cb_cmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_;
		}

		/// <summary>
		/// Inbound entry for cmdMultiProtocolSearch. The Java HashMap and List handles are wrapped
		/// as IDictionary and IList without taking ownership, and the metadata flag is resolved to
		/// its managed peer.
		/// </summary>
		static void n_CmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_ (IntPtr jnienv, IntPtr native__this, int opcode, IntPtr native_protocolFilterPair, IntPtr native_metadataFlags, int antennas, int timeout, IntPtr native_collectedTags)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Presents the Java map as a managed dictionary keyed by TagProtocol with ITagFilter
			// values.
			global::System.Collections.Generic.IDictionary<global::Com.Thingmagic.TagProtocol, global::Com.Thingmagic.ITagFilter> protocolFilterPair = global::Android.Runtime.JavaDictionary<global::Com.Thingmagic.TagProtocol, global::Com.Thingmagic.ITagFilter>.FromJniHandle (native_protocolFilterPair, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.TagReadData.TagMetadataFlag metadataFlags = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagReadData.TagMetadataFlag> (native_metadataFlags, JniHandleOwnership.DoNotTransfer);
			// Presents the Java list as a managed IList of TagReadData, which is passed to the
			// managed method as collectedTags.
			global::System.Collections.Generic.IList<global::Com.Thingmagic.TagReadData> collectedTags = global::Android.Runtime.JavaList<global::Com.Thingmagic.TagReadData>.FromJniHandle (native_collectedTags, JniHandleOwnership.DoNotTransfer);
			__this.CmdMultiProtocolSearch (opcode, protocolFilterPair, metadataFlags, antennas, timeout, collectedTags);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdMultiProtocolSearch' and count(parameter)=6 and parameter[1][@type='int'] and parameter[2][@type='java.util.HashMap&lt;com.thingmagic.TagProtocol, com.thingmagic.TagFilter&gt;'] and parameter[3][@type='com.thingmagic.TagReadData.TagMetadataFlag'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='java.util.List&lt;com.thingmagic.TagReadData&gt;']]"
		[global::Android.Runtime.RegisterAttribute ("cmdMultiProtocolSearch", "(ILjava/util/HashMap;Lcom/thingmagic/TagReadData$TagMetadataFlag;IILjava/util/List;)V", "GetCmdMultiProtocolSearch_ILjava_util_HashMap_Lcom_thingmagic_TagReadData_TagMetadataFlag_IILjava_util_List_Handler")]
		public virtual unsafe void CmdMultiProtocolSearch (int opcode, global::System.Collections.Generic.IDictionary<global::Com.Thingmagic.TagProtocol, global::Com.Thingmagic.ITagFilter> protocolFilterPair, global::Com.Thingmagic.TagReadData.TagMetadataFlag metadataFlags, int antennas, int timeout, global::System.Collections.Generic.IList<global::Com.Thingmagic.TagReadData> collectedTags)
		{
			// "$" in "TagReadData$TagMetadataFlag" is JNI notation for the nested class
			// TagMetadataFlag inside TagReadData.
			const string __id = "cmdMultiProtocolSearch.(ILjava/util/HashMap;Lcom/thingmagic/TagReadData$TagMetadataFlag;IILjava/util/List;)V";
			// Produces local JNI handles for the dictionary and the list before the try. The
			// finally block then deletes both unconditionally, unlike the array methods, which
			// guard on null.
			IntPtr native_protocolFilterPair = global::Android.Runtime.JavaDictionary<global::Com.Thingmagic.TagProtocol, global::Com.Thingmagic.ITagFilter>.ToLocalJniHandle (protocolFilterPair);
			IntPtr native_collectedTags = global::Android.Runtime.JavaList<global::Com.Thingmagic.TagReadData>.ToLocalJniHandle (collectedTags);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue (opcode);
				__args [1] = new JniArgumentValue (native_protocolFilterPair);
				// metadataFlags is sent as a zero handle when null, or as its peer handle
				// otherwise.
				__args [2] = new JniArgumentValue ((metadataFlags == null) ? IntPtr.Zero : ((global::Java.Lang.Object) metadataFlags).Handle);
				__args [3] = new JniArgumentValue (antennas);
				__args [4] = new JniArgumentValue (timeout);
				__args [5] = new JniArgumentValue (native_collectedTags);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both local references are released whether or not the Java call succeeded. This
				// keeps a long or failing search from leaking local references.
				JNIEnv.DeleteLocalRef (native_protocolFilterPair);
				JNIEnv.DeleteLocalRef (native_collectedTags);
				// Keeps all three managed reference arguments reachable until the Java call is
				// done.
				GC.KeepAlive (protocolFilterPair);
				GC.KeepAlive (metadataFlags);
				GC.KeepAlive (collectedTags);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdNxpCalibrate. Its shape is two pointers, two ints, and a
		/// reference return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdNxpCalibrate_IIHandler ()
		{
			if (cb_cmdNxpCalibrate_II == null)
				cb_cmdNxpCalibrate_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_L) n_CmdNxpCalibrate_II);
			return cb_cmdNxpCalibrate_II;
		}

		/// <summary>
		/// Inbound entry for cmdNxpCalibrate. It returns the managed byte[] result to Java as a new
		/// Java array handle.
		/// </summary>
		[System.ObsoleteAttribute]
		static IntPtr n_CmdNxpCalibrate_II (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdNxpCalibrate (timeout, accessPassword));
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdNxpCalibrate' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdNxpCalibrate", "(II)[B", "GetCmdNxpCalibrate_IIHandler")]
		public virtual unsafe byte[] CmdNxpCalibrate (int timeout, int accessPassword)
		{
			// "(II)[B" means two ints in and a byte array out.
			const string __id = "cmdNxpCalibrate.(II)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (accessPassword);
				// The returned reference is consumed by GetArray through TransferLocalRef, which
				// copies it into a managed byte[] and releases it.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for cmdNxpChangeEas. In its shape, Z stands for the JNI boolean that
		/// carries reset.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdNxpChangeEas_IIZHandler ()
		{
			if (cb_cmdNxpChangeEas_IIZ == null)
				cb_cmdNxpChangeEas_IIZ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIZ_V) n_CmdNxpChangeEas_IIZ);
			return cb_cmdNxpChangeEas_IIZ;
		}

		/// <summary>
		/// Inbound entry for cmdNxpChangeEas. All three arguments are values, so no handles are
		/// resolved or released.
		/// </summary>
		[System.ObsoleteAttribute]
		static void n_CmdNxpChangeEas_IIZ (IntPtr jnienv, IntPtr native__this, int timeout, int accessPassword, bool reset)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.CmdNxpChangeEas (timeout, accessPassword, reset);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdNxpChangeEas' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='boolean']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdNxpChangeEas", "(IIZ)V", "GetCmdNxpChangeEas_IIZHandler")]
		public virtual unsafe void CmdNxpChangeEas (int timeout, int accessPassword, bool reset)
		{
			// "(IIZ)V" means two ints and a boolean, with a void return.
			const string __id = "cmdNxpChangeEas.(IIZ)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (timeout);
				__args [1] = new JniArgumentValue (accessPassword);
				// reset is wrapped as a JNI boolean value, not as an int.
				__args [2] = new JniArgumentValue (reset);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
			}
		}

		/// <summary>
		/// Caches the delegate for cmdNxpEasAlarm. Its shape is two pointers, an int, three object
		/// references, and a reference return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_Handler ()
		{
			if (cb_cmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_ == null)
				cb_cmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILLL_L) n_CmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_);
			return cb_cmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_;
		}

		/// <summary>
		/// Inbound entry for cmdNxpEasAlarm. The three Gen2 setting handles are resolved to managed
		/// peers, and the byte[] result is returned to Java as a new Java array.
		/// </summary>
		[System.ObsoleteAttribute]
		static IntPtr n_CmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_dr, IntPtr native_millerM, IntPtr native_trExt)
		{
			global::Com.Thingmagic.SerialReader __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.DivideRatio dr = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.DivideRatio> (native_dr, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.TagEncoding millerM = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.TagEncoding> (native_millerM, JniHandleOwnership.DoNotTransfer);
			global::Com.Thingmagic.Gen2.TrExt trExt = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Gen2.TrExt> (native_trExt, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CmdNxpEasAlarm (timeout, dr, millerM, trExt));
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='cmdNxpEasAlarm' and count(parameter)=4 and parameter[1][@type='int'] and parameter[2][@type='com.thingmagic.Gen2.DivideRatio'] and parameter[3][@type='com.thingmagic.Gen2.TagEncoding'] and parameter[4][@type='com.thingmagic.Gen2.TrExt']]"
		[System.ObsoleteAttribute (@"deprecated")]
		[global::Android.Runtime.RegisterAttribute ("cmdNxpEasAlarm", "(ILcom/thingmagic/Gen2$DivideRatio;Lcom/thingmagic/Gen2$TagEncoding;Lcom/thingmagic/Gen2$TrExt;)[B", "GetCmdNxpEasAlarm_ILcom_thingmagic_Gen2_DivideRatio_Lcom_thingmagic_Gen2_TagEncoding_Lcom_thingmagic_Gen2_TrExt_Handler")]
		public virtual unsafe byte[] CmdNxpEasAlarm (int timeout, global::Com.Thingmagic.Gen2.DivideRatio dr, global::Com.Thingmagic.Gen2.TagEncoding millerM, global::Com.Thingmagic.Gen2.TrExt trExt)
		{
			// Each "Lcom/thingmagic/Gen2$…;" names a class nested in Gen2: DivideRatio,
			// TagEncoding and TrExt, in that order.
			const string __id = "cmdNxpEasAlarm.(ILcom/thingmagic/Gen2$DivideRatio;Lcom/thingmagic/Gen2$TagEncoding;Lcom/thingmagic/Gen2$TrExt;)[B";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (timeout);
				// Each Gen2 setting is sent as its peer handle, or as a zero handle when null. The
				// three are sent in the order dr, millerM, trExt.
				__args [1] = new JniArgumentValue ((dr == null) ? IntPtr.Zero : ((global::Java.Lang.Object) dr).Handle);
				__args [2] = new JniArgumentValue ((millerM == null) ? IntPtr.Zero : ((global::Java.Lang.Object) millerM).Handle);
				__args [3] = new JniArgumentValue ((trExt == null) ? IntPtr.Zero : ((global::Java.Lang.Object) trExt).Handle);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
				// Copies the returned Java byte array into managed memory and releases its local
				// reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Keeps the three Gen2 setting objects alive until the Java call has finished with
				// their handles.
				GC.KeepAlive (dr);
				GC.KeepAlive (millerM);
				GC.KeepAlive (trExt);
			}
		}

		/// <summary>
		/// Caches the delegate for cmdNxpResetReadProtect. Its shape is two pointers, two ints, and
		/// a void return.
		/// </summary>
		[System.ObsoleteAttribute]
		static Delegate GetCmdNxpResetReadProtect_IIHandler ()
		{
			if (cb_cmdNxpResetReadProtect_II == null)
				cb_cmdNxpResetReadProtect_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_CmdNxpResetReadProtect_II);
			return cb_cmdNxpResetReadProtect_II;
		}
	}
}
