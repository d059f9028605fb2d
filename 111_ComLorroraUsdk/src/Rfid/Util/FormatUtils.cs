/*
 * Binds the Java class FormatUtils, whose single static method takes an Android Context and an int
 * code and returns a string. The call packs the context's handle and the int into a two-slot
 * argument array, runs the static method through _members, and turns the returned Java string into
 * a managed string. The context is kept alive until the Java call finishes. The constructors
 * either create a new Java instance or wrap an existing handle.
 */
namespace Com.Lorrora.Usdk.Rfid.Util
{
	/// <summary>
	/// <para>格式工具类</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/util/FormatUtils", DoNotGenerateAcw=true)]
	public class FormatUtils : global::Java.Lang.Object
	{
		/// <summary>
		/// Resolves and caches the static method ID for getErrorString, keyed by name and
		/// signature.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/lorrora/usdk/rfid/util/FormatUtils", typeof (FormatUtils));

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
		/// Wraps an existing Java object; transfer decides whether the wrapper takes over the
		/// reference.
		/// </summary>
		protected FormatUtils (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe FormatUtils () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Base received IntPtr.Zero, so creation is skipped only when a handle is already set.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='FormatUtils']/method[@name='getErrorString' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='int']]"
		[global::Android.Runtime.Register ("getErrorString", "(Landroid/content/Context;I)Ljava/lang/String;", "")]
		public static unsafe string? GetErrorString (global::Android.Content.Context? context, int errorCode)
		{
			const string __id = "getErrorString.(Landroid/content/Context;I)Ljava/lang/String;";
			try {
				var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				// A null context is passed to Java as a zero handle; otherwise the raw handle of
				// the managed wrapper is used.
				__args [0] = new global::Java.Interop.JniArgumentValue (context == null ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) context).Handle);
				// The int goes in by value, so any code, including ones not listed in ErrorCode,
				// is passed to Java unchanged.
				__args [1] = new global::Java.Interop.JniArgumentValue (errorCode);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// TransferLocalRef frees the returned Java string reference after its text is
				// copied into a managed string.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the raw handle went into the argument array, so this keeps the context
				// wrapper from being collected, and its handle from being released, before the
				// Java call returns.
				global::System.GC.KeepAlive (context);
			}
		}

	}
}
