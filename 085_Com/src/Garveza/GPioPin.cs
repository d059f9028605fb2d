/*
 * Wraps the Java class com/garveza/GPioPin so managed code can create a pin from an int id and a
 * boolean, and read those values back through High and ID. Every call is routed to the Java object
 * through the shared _members lookup table. When a managed subclass overrides High or ID, Java
 * reaches the override through the n_High and n_ID callbacks, which are cached and named in the
 * Register attributes.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.ComponentModel;

namespace Com.Garveza
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='GPioPin']"
	[global::Android.Runtime.Register("com/garveza/GPioPin", DoNotGenerateAcw=true)]
	public class GPioPin : global::Java.Lang.Object
	{
		/// <summary>
		/// This holds the JNI type and method lookups for "com/garveza/GPioPin". Every member
		/// call goes through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/GPioPin", typeof (GPioPin));

		/// <summary>
		/// Raw JNI class reference for com/garveza/GPioPin, taken from the same lookup table the
		/// instance calls use; new hides the base class member of the same name.
		/// </summary>
		internal new static nint class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override nint ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists; transfer tells whether
		/// this peer takes over the JNI reference.
		/// </summary>
		protected GPioPin (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static Delegate? cb_High;
#pragma warning disable 0169
		/// <summary>
		/// Builds the High callback on first use and keeps it in cb_High, so later requests get the
		/// same delegate; the Register attribute on High names this method.
		/// </summary>
		static Delegate GetHighHandler ()
		{
			if (cb_High == null)
				cb_High = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_High);
			return cb_High;
		}

		static bool n_High (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves the JNI reference with the Java caller instead of letting this
			// wrapper take it over.
			global::Com.Garveza.GPioPin __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.GPioPin> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.High ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='GPioPin']/constructor[@name='GPioPin' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='boolean']]"
		[Register (".ctor", "(IZ)V", "")]
		public unsafe GPioPin (int id, bool high) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means a Java object is attached, so no second one is
			// created.
			if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
				return;

			JniArgumentValue* __args = stackalloc JniArgumentValue [2];
			__args [0] = new JniArgumentValue (id);
			__args [1] = new JniArgumentValue (high);
			var __r = _members.InstanceMethods.StartCreateInstance ("(IZ)V", ((object) this).GetType (), __args);
			// The handle is attached before FinishCreateInstance, which completes the Java-side
			// construction with the same two arguments.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(IZ)V", this, __args);
		}

		static Delegate? cb_ID;
#pragma warning disable 0169
		static Delegate GetIDHandler ()
		{
			if (cb_ID == null)
				cb_ID = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_ID);
			return cb_ID;
		}

		static int n_ID (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.GPioPin __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.GPioPin> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.ID ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='GPioPin']/method[@name='High' and count(parameter)=0]"
		[Register ("High", "()Z", "GetHighHandler")]
		public virtual unsafe bool High ()
		{
			const string __id = "High.()Z";

			// The id pairs the Java method name with its JNI signature, where ()Z means no
			// arguments and a boolean result; null is passed because there are no arguments.
			var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='GPioPin']/method[@name='ID' and count(parameter)=0]"
		[Register ("ID", "()I", "GetIDHandler")]
		public virtual unsafe int ID ()
		{
			const string __id = "ID.()I";

			var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			return __rm;
		}
	}
}
