/*
 * Wraps a Java object built from one flag and five integers and exposes integer getters over it.
 * Most getters take no arguments and two take an int. GetFirstValueAt and GetThirdValue are
 * virtual, and each has a cached delegate and a static handler so Java calls to those methods can
 * be routed back into a managed subclass override. The other getters and ToString call straight
 * into the Java class's own bodies. Every lookup goes through the shared _members table and is
 * keyed by method name plus JNI signature, which keeps the overloaded Java names a and b apart.
 */
using Android.Runtime;
using Java.Interop;
using System;
using Java.Lang;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    [global::Android.Runtime.RegisterAttribute("com/galvorio/torrelio/scankit/p/Kd", DoNotGenerateAcw = true)]
	public class ScanOptions2 : global::Java.Lang.Object {
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferenceCode",
			Justification = "The class is final and we know its JniPeerMembers field is itself compatible with trimming.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Protected so subclasses can wrap an existing Java reference. The transfer value decides
		/// whether this peer owns that reference.
		/// </summary>
		protected ScanOptions2 (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Every constructor and method call below resolves through this table. The first argument
		/// names the Java class it binds to.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers("com/galvorio/torrelio/scankit/p/Kd", typeof (ScanOptions2));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/constructor[@name='Kd' and count(parameter)=6 and parameter[1][@type='boolean'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='int'] and parameter[5][@type='int'] and parameter[6][@type='int']]"
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2039:RequiresUnreferencedCode",
			Justification = "This constructor references its base type constructor which we can't guarantee is preserved.")]
		[global::Android.Runtime.Register (".ctor", "(ZIIIII)V", "")]
		public unsafe ScanOptions2 (bool p0, int p1, int p2, int p3, int p4, int p5) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when the handle is already set, which is the case when an
			// existing Java object is being bound to this peer.
			if (Handle != IntPtr.Zero)
				return;

			// All six arguments are primitives passed by value. No local references are created,
			// so no finally cleanup is needed, unlike the string and object constructors in the
			// sibling wrappers.
			JniArgumentValue* __args = stackalloc JniArgumentValue [6];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			__args [3] = new JniArgumentValue (p3);
			__args [4] = new JniArgumentValue (p4);
			__args [5] = new JniArgumentValue (p5);
			global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("(ZIIIII)V", this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs the Java constructor only after SetHandle has attached the newly allocated
			// object to this peer.
			_members.InstanceMethods.FinishCreateInstance ("(ZIIIII)V", this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='a' and count(parameter)=0]"
		[global::Android.Runtime.Register ("a", "()I", "")]
		public unsafe int GetFirstValue ()
		{
			const string __id = "a.()I";

			try {
				// Passes null because the Java method takes no arguments. The nonvirtual call
				// always runs the Java class's own implementation, whatever the runtime subclass
				// is.
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		/// <summary>
		/// Delegate for the Java-to-managed path of GetFirstValueAt. It is created on the first
		/// request and reused after that.
		/// </summary>
		static global::System.Delegate cb_a_I;
#pragma warning disable 0169
		/// <summary>
		/// Looked up by name through the connector string in GetFirstValueAt's Register attribute,
		/// so renaming this method breaks that registration.
		/// </summary>
		static global::System.Delegate GetA_IHandler ()
		{
			if (cb_a_I == null)
				cb_a_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_I) n_A_I);
			return cb_a_I;
		}

		static int n_A_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			// Resolves the managed peer for the incoming Java reference without taking ownership,
			// because the reference belongs to the Java caller.
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanOptions2 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanOptions2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The call is virtual, so a managed subclass override of GetFirstValueAt answers the
			// Java call.
			return __this.GetFirstValueAt (p0);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='a' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("a", "(I)I", "GetA_IHandler")]
		public unsafe virtual int GetFirstValueAt (int p0)
		{
			const string __id = "a.(I)I";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// Virtual invocation lets an override take effect when the method is called from
				// C#, unlike the nonvirtual getters around it.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='b' and count(parameter)=0]"
		[global::Android.Runtime.Register ("b", "()I", "")]
		public unsafe int GetSecondValue ()
		{
			const string __id = "b.()I";

			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='b' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("b", "(I)I", "")]
		public unsafe int GetSecondValueAt (int p0)
		{
			const string __id = "b.(I)I";

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				// This overload is not virtual and is registered with an empty connector, so there
				// is no handler that would route a Java call to a managed override.
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, __args);
				return __rm;
			} finally {
			}
		}

		static global::System.Delegate cb_c;
#pragma warning disable 0169
		static global::System.Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_C);
			return cb_c;
		}

		/// <summary>
		/// Same flow as n_A_I: it finds the managed peer for the Java reference and calls its
		/// virtual GetThirdValue, so an override supplies the result.
		/// </summary>
		static int n_C (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.ScanOptions2 __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanOptions2> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.GetThirdValue ();
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='c' and count(parameter)=0]"
		[global::Android.Runtime.Register ("c", "()I", "GetCHandler")]
		public unsafe virtual int GetThirdValue ()
		{
			const string __id = "c.()I";

			try {
				// Virtual invocation with no arguments. Paired with GetCHandler, this lets the
				// override chain work in both directions.
				int __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='d' and count(parameter)=0]"
		[global::Android.Runtime.Register ("d", "()I", "")]
		public unsafe int GetFourthValue ()
		{
			const string __id = "d.()I";

			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='e' and count(parameter)=0]"
		[global::Android.Runtime.Register ("e", "()I", "")]
		public unsafe int GetFifthValue ()
		{
			const string __id = "e.()I";

			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='f' and count(parameter)=0]"
		[global::Android.Runtime.Register ("f", "()I", "")]
		public unsafe int GetSixthValue ()
		{
			const string __id = "f.()I";

			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='g' and count(parameter)=0]"
		[global::Android.Runtime.Register ("g", "()I", "")]
		public unsafe int GetSeventhValue ()
		{
			const string __id = "g.()I";

			try {
				int __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Kd']/method[@name='toString' and count(parameter)=0]"
		[global::Android.Runtime.Register ("toString", "()Ljava/lang/String;", "")]
		public sealed override unsafe string ToString ()
		{
			const string __id = "toString.()Ljava/lang/String;";

			try {
				// toString returns a Java string local reference. GetString converts it and,
				// through TransferLocalRef, releases that reference.
				global::Java.Interop.JniObjectReference __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

	}
}
