/*
 * Mirrors the Java ErrorCode class's integer constants as C# const fields, along with the usual
 * peer members needed to create or wrap an instance. Since the fields are const, their values are
 * compiled into calling code, and comparing a result against them needs neither a JNI call nor an
 * instance. Each Register attribute links a constant to its Java field name. Success is 0 and the
 * other values are positive but not contiguous, in a low group from 1 to 20, the single value 48,
 * and a high group from 248 to 255. Every value fits in an unsigned byte, and the constants are
 * ints, so they can be passed as the errorCode argument of FormatUtils.GetErrorString.
 */
using Android.Runtime;

namespace Com.Lorrora.Usdk.Rfid.Util
{
	/// <summary>
	/// <para>错误码</para>
	/// </summary>
	[global::Android.Runtime.Register ("com/lorrora/usdk/rfid/util/ErrorCode", DoNotGenerateAcw=true)]
	public class ErrorCode : global::Java.Lang.Object
	{
		/// <summary>
		/// Used only by the peer members and the constructor below; reading the constants never
		/// touches the Java class.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/lorrora/usdk/rfid/util/ErrorCode", typeof (ErrorCode));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_1']"
		[Register ("ERROR_1")]
		public const int Error1 = (int) 1;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_10']"
		[Register ("ERROR_10")]
		public const int Error10 = (int) 10;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_11']"
		[Register ("ERROR_11")]
		public const int Error11 = (int) 11;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_12']"
		[Register ("ERROR_12")]
		public const int Error12 = (int) 12;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_13']"
		[Register ("ERROR_13")]
		public const int Error13 = (int) 13;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_14']"
		[Register ("ERROR_14")]
		public const int Error14 = (int) 14;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_16']"
		[Register ("ERROR_16")]
		public const int Error16 = (int) 16;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_17']"
		[Register ("ERROR_17")]
		public const int Error17 = (int) 17;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_18']"
		[Register ("ERROR_18")]
		public const int Error18 = (int) 18;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_19']"
		[Register ("ERROR_19")]
		public const int Error19 = (int) 19;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_20']"
		[Register ("ERROR_20")]
		public const int Error20 = (int) 20;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_248']"
		[Register ("ERROR_248")]
		public const int Error248 = (int) 248;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_249']"
		[Register ("ERROR_249")]
		public const int Error249 = (int) 249;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_250']"
		[Register ("ERROR_250")]
		public const int Error250 = (int) 250;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_251']"
		[Register ("ERROR_251")]
		public const int Error251 = (int) 251;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_252']"
		[Register ("ERROR_252")]
		public const int Error252 = (int) 252;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_253']"
		[Register ("ERROR_253")]
		public const int Error253 = (int) 253;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_254']"
		[Register ("ERROR_254")]
		public const int Error254 = (int) 254;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_255']"
		[Register ("ERROR_255")]
		public const int Error255 = (int) 255;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_48']"
		[Register ("ERROR_48")]
		public const int Error48 = (int) 48;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_5']"
		[Register ("ERROR_5")]
		public const int Error5 = (int) 5;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='ERROR_9']"
		[Register ("ERROR_9")]
		public const int Error9 = (int) 9;

		// Metadata.xml XPath field reference: path="/api/package[@name='com.lorrora.usdk.rfid.util']/class[@name='ErrorCode']/field[@name='SUCCESS']"
		[Register ("SUCCESS")]
		public const int Success = (int) 0;

		/// <summary>
		/// Reads the class handle from _members on each access instead of storing a separate global
		/// reference.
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
				// Returns the class-wide handle, the same value class_ref gives.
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
		/// Wraps an existing Java object; transfer tells whether the wrapper owns the handle.
		/// </summary>
		protected ErrorCode (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Creating an instance is not needed to use the constants, which are compile-time values.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ErrorCode () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// The base call passes IntPtr.Zero, so this check only skips creation when a Java
			// object is already attached.
			if (Handle != global::System.IntPtr.Zero)
				return;

			try {
				// If a code from this set is held in a signed byte, as the byte parameters of
				// ITag6BCallback are, values 248 to 255 read as negative: 250 becomes -6 and 255
				// becomes -1, so cast to byte before comparing.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				// Passes ownership of the new local reference to this wrapper.
				SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				// Completes construction so that the Java object and this managed object are
				// linked as peers.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}

	}
}
