/*
 * Binds the Java class DataTransform so managed code can call its two static string-to-byte-array
 * methods. Each one turns the managed string into a Java local reference, invokes the static
 * method through _members, and copies the returned Java byte array into a managed byte[]. The
 * string reference is freed in a finally block. The public constructor creates a new Java
 * instance, and the protected one wraps an existing handle.
 */
namespace Com.Lorrora.Usdk.Rfid.Util
{
	/// <summary>
	/// <para>数据转换工具类</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/util/DataTransform", DoNotGenerateAcw=true)]
	public class DataTransform : global::Java.Lang.Object
	{
		/// <summary>
		/// Holds the class lookup and method invocation helpers that every static call and the
		/// constructor use.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/lorrora/usdk/rfid/util/DataTransform", typeof (DataTransform));

		/// <summary>
		/// Reads the class handle from _members instead of caching its own global reference, unlike
		/// the callback invokers.
		/// </summary>
		internal static new global::System.IntPtr class_ref {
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

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.IntPtr ThresholdClass {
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
		/// Wraps an existing Java object; transfer decides whether this wrapper takes over the
		/// reference.
		/// </summary>
		protected DataTransform (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe DataTransform () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base is given IntPtr.Zero, so Handle is usually zero here; if a Java object is
			// already attached, no second one is created.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// Passing GetType() means a subclass gets an instance of the Java type mapped to
				// it, built with the no-argument constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// TransferLocalRef hands the new local reference to the wrapper, which takes
				// ownership of it.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='DataTransform']/method[@name='hexStringToBytes' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("hexStringToBytes", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] HexStringToBytes (string? hexString)
		{
			// The key combines the Java method name with its JNI signature, and _members resolves
			// and caches the method ID by that key.
			const string __id = "hexStringToBytes.(Ljava/lang/String;)[B";
			var native_hexString = global::Android.Runtime.JNIEnv.NewString (hexString);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_hexString);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef lets GetArray take over and release the returned array
				// reference after copying its elements into a managed byte[].
				return (byte[]?)global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				// Runs even if the Java call throws, so the argument reference is always released.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexString);
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='DataTransform']/method[@name='hexStringToBytes2' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("hexStringToBytes2", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[] HexStringToBytes2 (string? hexString)
		{
			// Same signature as HexStringToBytes; only the Java method name invoked is different.
			const string __id = "hexStringToBytes2.(Ljava/lang/String;)[B";
			var native_hexString = global::Android.Runtime.JNIEnv.NewString (hexString);
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (native_hexString);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Copies the Java array into a new managed array, so later changes on either side
				// do not affect the other.
				return (byte[]?)global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_hexString);
			}
		}

	}
}
