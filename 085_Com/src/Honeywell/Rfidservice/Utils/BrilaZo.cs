/*
 * Wraps three Java classes for .NET code over JNI. Each static method turns its .NET arguments
 * into JNI values, calls the Java static method named in its Register attribute through the
 * class's shared _members table, and turns the result back into a .NET value. Every call runs in
 * the same order: create any JNI local references, make the Java call inside try, then in finally
 * release those references and keep the managed arguments alive. The only state is each class's
 * static _members; the instance constructors create a Java object only when the wrapper has no
 * handle yet.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell.Rfidservice.Utils
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='FotaUtil']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/utils/FotaUtil", DoNotGenerateAcw=true)]
	public partial class FotaUtil : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle for the Java type, resolved through _members rather than kept in a
		/// field of its own.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Lets the Java.Interop runtime find this type's method table when it dispatches calls
			// on an instance.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Java class the runtime uses to decide whether a call on an instance must go through
			// the Java class's own method.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed type paired with ThresholdClass; the Java.Interop runtime compares it with
			// the instance's runtime type to choose between virtual and non-virtual dispatch.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped; transfer says whether the wrapper takes
		/// over the given reference or must leave it to the caller.
		/// </summary>
		protected FotaUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='FotaUtil']/constructor[@name='FotaUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FotaUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound a Java peer, so making
			// another Java instance here would leave two objects for one wrapper.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Passing GetType() lets a managed subclass get an instance of its own registered Java
			// type instead of this base class; "()V" selects the constructor with no arguments.
			var __jobject = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// TransferLocalRef makes the wrapper take over the new local reference, so the caller
			// must not delete it.
			SetHandle (__jobject.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor on the instance that is now bound to this wrapper; it has
			// to follow SetHandle.
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// One table per class maps the JNI class name to this managed type and caches method
		/// lookups; every call in the class goes through it.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/honeywell/rfidservice/utils/FotaUtil", typeof (FotaUtil));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='FotaUtil']/method[@name='calcHashString' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[global::Android.Runtime.Register ("calcHashString", "(Ljava/io/InputStream;)Ljava/lang/String;", "")]
		public static unsafe string CalcHashString (global::System.IO.Stream @is)
		{
			// The id is the Java method name, a dot, then its JNI signature: here it takes an
			// InputStream and returns a String.
			const string __id = "calcHashString.(Ljava/io/InputStream;)Ljava/lang/String;";
			// Wraps the .NET Stream as a Java InputStream local reference so the Java side reads
			// from it directly.
			var native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_is);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Converts the returned Java string to a .NET string and releases the local
				// reference the call returned.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// The adapter reference was made only for this call, so it is deleted even when
				// the Java call throws.
				JNIEnv.DeleteLocalRef (native_is);
				// Keeps the Stream from being collected while Java may still be reading through
				// the adapter.
				global::System.GC.KeepAlive (@is);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='FotaUtil']/method[@name='otaFileChecksum' and count(parameter)=1 and parameter[1][@type='java.io.InputStream']]"
		[global::Android.Runtime.Register ("otaFileChecksum", "(Ljava/io/InputStream;)Z", "")]
		public static unsafe bool OtaFileChecksum (global::System.IO.Stream @is)
		{
			const string __id = "otaFileChecksum.(Ljava/io/InputStream;)Z";
			// Same stream wrapping as CalcHashString; the "Z" at the end of the signature means
			// the Java method returns a boolean.
			var native_is = global::Android.Runtime.InputStreamAdapter.ToLocalJniHandle (@is);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_is);
				// A primitive boolean comes back by value, so there is no result reference to
				// release.
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				JNIEnv.DeleteLocalRef (native_is);
				global::System.GC.KeepAlive (@is);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='FotaUtil']/method[@name='saveFirmwareToNewFile' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("saveFirmwareToNewFile", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool SaveFirmwareToNewFile (string? oldPath, string? newPath)
		{
			const string __id = "saveFirmwareToNewFile.(Ljava/lang/String;Ljava/lang/String;)Z";
			// Both paths become Java string local references before the call, in argument order.
			IntPtr native_oldPath = JNIEnv.NewString (oldPath);
			IntPtr native_newPath = JNIEnv.NewString (newPath);
			try {
				var __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_oldPath);
				__args [1] = new JniArgumentValue (native_newPath);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Both string references are freed in finally so they are not left behind if the
				// Java call throws.
				JNIEnv.DeleteLocalRef (native_oldPath);
				JNIEnv.DeleteLocalRef (native_newPath);
			}
		}
	}
}


namespace Com.Honeywell.Rfidservice.Utils
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='GpsUtil']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/utils/GpsUtil", DoNotGenerateAcw=true)]
	public partial class GpsUtil : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle for the Java type, resolved through _members rather than kept in a
		/// field of its own.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped; transfer says whether the wrapper takes
		/// over the given reference or must leave it to the caller.
		/// </summary>
		protected GpsUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='GpsUtil']/constructor[@name='GpsUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GpsUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound a Java peer, so no second
			// Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __jobject = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__jobject.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Shared JNI lookup table for every call in this class.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/honeywell/rfidservice/utils/GpsUtil", typeof (GpsUtil));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='GpsUtil']/method[@name='isOpen' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("isOpen", "(Landroid/content/Context;)Z", "")]
		public static unsafe bool IsOpen (global::Android.Content.Context? context)
		{
			// Takes an android.content.Context and returns a boolean.
			const string __id = "isOpen.(Landroid/content/Context;)Z";
			try {
				var __args = stackalloc JniArgumentValue [1];
				// The Context already owns its Java handle, so it is passed straight through with
				// no new local reference; a null context reaches Java as a null reference.
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				var __rm = _members.StaticMethods.InvokeBooleanMethod (__id, __args);
				return __rm;
			} finally {
				// Only KeepAlive is needed here because no local reference was created; it stops
				// the Context and its handle from being collected during the call.
				global::System.GC.KeepAlive (context);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='GpsUtil']/method[@name='openGPS' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("openGPS", "(Landroid/content/Context;)V", "")]
		public static unsafe void OpenGPS (global::Android.Content.Context? context)
		{
			// The "V" return type means nothing comes back, so the call is used only for its
			// effect on the Java side.
			const string __id = "openGPS.(Landroid/content/Context;)V";
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (context == null ? IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// Any Java exception from the call propagates after the finally block has kept the
				// context alive.
				_members.StaticMethods.InvokeVoidMethod (__id, __args);
			} finally {
				global::System.GC.KeepAlive (context);
			}
		}
	}
}


namespace Com.Honeywell.Rfidservice.Utils
{

	// Metadata.xml XPath class reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='HashUtil']"
	[global::Android.Runtime.Register("com/honeywell/rfidservice/utils/HashUtil", DoNotGenerateAcw=true)]
	public partial class HashUtil : global::Java.Lang.Object {

		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("CodeQuality", "CA1908:Avoid type loading cycles", Justification = "False positive")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when an existing Java object is wrapped; transfer says whether the wrapper takes
		/// over the given reference or must leave it to the caller.
		/// </summary>
		protected HashUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='HashUtil']/constructor[@name='HashUtil' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe HashUtil () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the base constructor already bound a Java peer, so no second
			// Java instance is created.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			var __jobject = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__jobject.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Shared JNI lookup table for every call in this class.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/honeywell/rfidservice/utils/HashUtil", typeof (HashUtil));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='HashUtil']/method[@name='getSha1' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("getSha1", "([B)[B", "")]
		public static unsafe byte[]? GetSha1 (byte[]? input)
		{
			// "([B)[B" means a byte array in and a byte array out.
			const string __id = "getSha1.([B)[B";
			// Copies the .NET array into a new Java byte array; the Java side works on that copy,
			// not on the managed array.
			var native_input = JNIEnv.NewArray (input);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Copies the returned Java array into a new .NET byte[] and releases the returned
				// local reference.
				return (byte[]?) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Cleanup is skipped for a null input because no Java array was made to copy back
				// or delete.
				if (input != null) {
					// Copies the Java array back into input, so any change the Java method made to
					// its argument shows up in the caller's array.
					JNIEnv.CopyArray (native_input, input);
					JNIEnv.DeleteLocalRef (native_input);
				}
				global::System.GC.KeepAlive (input);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.utils']/class[@name='HashUtil']/method[@name='getSha1String' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("getSha1String", "([B)Ljava/lang/String;", "")]
		public static unsafe string? GetSha1String (byte[]? input)
		{
			// Takes a byte array and returns a Java String.
			const string __id = "getSha1String.([B)Ljava/lang/String;";
			// Copies the .NET array into a new Java byte array that the Java method receives.
			var native_input = JNIEnv.NewArray (input);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_input);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Converts the returned Java string to .NET and releases its local reference.
				return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// As in GetSha1, the Java array is copied back into input and then deleted only
				// when input was not null.
				if (input != null) {
					JNIEnv.CopyArray (native_input, input);
					JNIEnv.DeleteLocalRef (native_input);
				}
				global::System.GC.KeepAlive (input);
			}
		}
	}
}
