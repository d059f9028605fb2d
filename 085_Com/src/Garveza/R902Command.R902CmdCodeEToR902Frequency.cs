/*
 * Exposes a Java command library to C# through Android JNI wrappers. Each nested wrapper type
 * resolves its Java class through a static JniPeerMembers table: an enum of command codes, a
 * command-return reader, a tag-fetch builder, a filter builder and a frequency type. Each bound
 * member looks up a Java field, method or constructor by name and JNI signature, then marshals
 * arguments and results across the boundary. Managed byte arrays are copied into new Java arrays
 * before a call and, where marked, copied back afterwards. Each bound virtual method has a lazily
 * cached delegate so Java can call back into managed overrides. The Java non-enum types here are
 * inner classes, so their constructors pass the outer R902Command instance as the first Java
 * argument.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Garveza {
	/// <summary>
	/// <para><c> r902 命令 </c></para>
	/// </summary>
	/// <remarks><para><c> r902 命令 </c></para></remarks>
	/// <format type="csharp" args="P=Com.Garveza" />
	public partial class R902Command : global::Java.Lang.Object {


		/// <summary>
		/// <para> enum constant </para>
		/// </summary>
		/// <remarks>
		///   <para> enum constant </para>
		/// </remarks>
		public sealed partial class R902CmdCodeE : global::Java.Lang.Enum {

			/// <summary>
			/// Lookup table tying this wrapper to the Java nested class; every static field read,
			/// static method call and class handle below resolves through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902CmdCodeE", typeof (R902CmdCodeE));


			/// <summary>
			/// Reads the Java enum constant from its static field on each access. The lookup string
			/// names both the field and its JNI type, and TransferLocalRef lets the returned
			/// wrapper take over the local reference that JNI hands back.
			/// </summary>
			[global::Android.Runtime.Register ("SetSession")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE SetSession {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("SetSession.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// The lookup string, not the property name, selects the Java field, so its spelling
			/// must match the Java side exactly.
			/// </summary>
			[global::Android.Runtime.Register ("SingleTagInventry")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE SingleTagInventry {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("SingleTagInventry.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same static-field lookup as the constants above; only the field name in the string
			/// differs.
			/// </summary>
			[global::Android.Runtime.Register ("WriteEPC")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE WriteEPC {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("WriteEPC.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("WriteFlash")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE WriteFlash {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("WriteFlash.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			[global::Android.Runtime.Register ("WriteTagMem")]
			public static global::Com.Garveza.R902Command.R902CmdCodeE WriteTagMem {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (_members.StaticFields.GetObjectValue ("WriteTagMem.Lcom/garveza/r902Command$R902CmdCodeE;").Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// JNI class handle of this Java type, hiding the inherited member of the same name so
			/// lookups in this type use its own class.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposes the same table to the runtime, which uses it for instance calls made on this
			/// object.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// InvokeVirtual calls compare the instance's runtime type with ThresholdType and
			/// ThresholdClass. A managed subclass calling a base member then reaches the Java
			/// implementation instead of looping back into its own override.
			/// </summary>
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java enum object; transfer says whether the wrapper takes over the
			/// given reference or only borrows it.
			/// </summary>
			internal R902CmdCodeE (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
			/// <summary>
			/// Passes the int as the single JNI argument to the Java static getEnumItem and wraps
			/// the returned enum object. What comes back for a value with no matching constant is
			/// up to the Java method.
			/// </summary>
			[Register ("getEnumItem", "(I)Lcom/garveza/r902Command$R902CmdCodeE;", "")]
			public static unsafe global::Com.Garveza.R902Command.R902CmdCodeE GetEnumItem (int value)
			{
				const string __id = "getEnumItem.(I)Lcom/garveza/r902Command$R902CmdCodeE;";
				// Arguments live in a stack buffer only for the duration of the call, so no heap
				// allocation is made per call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/r902Command$R902CmdCodeE;", "")]
			public static unsafe global::Com.Garveza.R902Command.R902CmdCodeE ValueOf (string name)
			{
				const string __id = "valueOf.(Ljava/lang/String;)Lcom/garveza/r902Command$R902CmdCodeE;";
				// Creates a Java string local reference for the name. The finally block deletes it
				// whether or not the Java call throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902CmdCodeE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Calls Java values() and converts the returned Java array into a managed array of
			/// wrappers, one element per constant in declaration order.
			/// </summary>
			[Register ("values", "()[Lcom/garveza/r902Command$R902CmdCodeE;", "")]
			public static unsafe global::Com.Garveza.R902Command.R902CmdCodeE[] Values ()
			{
				const string __id = "values.()[Lcom/garveza/r902Command$R902CmdCodeE;";
			try {

					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Garveza.R902Command.R902CmdCodeE[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.R902Command.R902CmdCodeE));
				} finally {
				}
			}

		}
		/// <summary>
		/// <para><c> r902 data command return</c></para>
		/// </summary>
		/// <remarks><para><c> r902 data command return</c></para></remarks>
		/// <format type="csharp" args="P=Com.Garveza" />
		[global::Android.Runtime.Register ("com/garveza/r902Command$R902DataCmdReturn", DoNotGenerateAcw=true)]
		public class R902DataCmdReturn : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for the Java inner class r902Command$R902DataCmdReturn; all instance
			/// calls in this type go through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902DataCmdReturn", typeof (R902DataCmdReturn));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java object that already exists, used when the runtime needs a managed
			/// wrapper for a reference it received from Java.
			/// </summary>
			protected R902DataCmdReturn (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/constructor[@name='R902DataCmdReturn' and count(parameter)=1 and parameter[1][@type='com.garveza.r902Command']]"
			[Register (".ctor", "(Lcom/garveza/r902Command;)V", "")]
			public unsafe R902DataCmdReturn (global::Com.Garveza.R902Command __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the JNI constructor signature from the Java name of the enclosing type,
				// because a Java inner-class constructor takes the outer instance as a hidden
				// first argument. If that name is com/garveza/r902Command, the id is
				// "(Lcom/garveza/r902Command;)V", matching the Register attribute.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// A non-zero Handle means a Java object is already bound to this instance, so
				// creating a second one is skipped.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null outer instance is passed to Java as a null reference.
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// Allocation is done for GetType(), so a managed subclass gets its own Java
					// type. SetHandle binds the new reference to this object between the two
					// create steps, and that order is needed for FinishCreateInstance to act on a
					// bound object.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the outer instance reachable until the Java constructor has returned,
					// so its handle cannot be released by finalization mid-call.
					GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Cached callback delegate for Data. GetDataHandler is named as the connector in
			/// Data's Register attribute, so Java-side calls on a managed subclass are routed to
			/// n_Data.
			/// </summary>
			static Delegate cb_Data;
#pragma warning disable 0169
			static Delegate GetDataHandler ()
			{
				// Created on first request and reused for every later registration.
				if (cb_Data == null)
					cb_Data = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Data);
				return cb_Data;
			}

			/// <summary>
			/// Entry point called from Java. It finds the managed wrapper for the Java receiver
			/// with DoNotTransfer, because the caller still owns that reference. It then runs the
			/// possibly overridden Data and returns a new Java array built from the result.
			/// </summary>
			static IntPtr n_Data (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.Data ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/method[@name='Data' and count(parameter)=0]"
			[Register ("Data", "()[B", "GetDataHandler")]
			public virtual unsafe byte[] Data ()
			{
				// Calls the Java Data method virtually and converts the returned Java byte array
				// into a new managed byte[]. Writing to the returned array does not change
				// anything on the Java side.
				const string __id = "Data.()[B";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				} finally {
				}
			}

			static Delegate cb_DataLength;
#pragma warning disable 0169
			static Delegate GetDataLengthHandler ()
			{
				if (cb_DataLength == null)
					cb_DataLength = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_DataLength);
				return cb_DataLength;
			}

			/// <summary>
			/// An int crosses JNI as is, so the override's result is returned without conversion.
			/// </summary>
			static int n_DataLength (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.DataLength ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/method[@name='DataLength' and count(parameter)=0]"
			[Register ("DataLength", "()I", "GetDataLengthHandler")]
			public virtual unsafe int DataLength ()
			{
				// The count comes straight from Java; nothing in this wrapper ties it to the
				// length of the array Data returns.
				const string __id = "DataLength.()I";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
					return __rm;
				} finally {
				}
			}

			/// <summary>
			/// Cached callback for GetData, whose Java signature takes a byte array and returns
			/// nothing.
			/// </summary>
			static Delegate cb_GetData_arrayB;
#pragma warning disable 0169
			static Delegate GetGetData_arrayBHandler ()
			{
				if (cb_GetData_arrayB == null)
					cb_GetData_arrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_GetData_arrayB);
				return cb_GetData_arrayB;
			}

			/// <summary>
			/// The Java caller's array is copied into a managed cmddata, handed to the override,
			/// then copied back into the same Java array so the caller sees any bytes written. When
			/// Java passed null, the copy-back is skipped.
			/// </summary>
			static void n_GetData_arrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_cmddata)
			{
				global::Com.Garveza.R902Command.R902DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				byte[] cmddata = (byte[]) JNIEnv.GetArray (native_cmddata, JniHandleOwnership.DoNotTransfer, typeof (byte));
				__this.GetData (cmddata);
				if (cmddata != null)
					JNIEnv.CopyArray (cmddata, native_cmddata);
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/method[@name='GetData' and count(parameter)=1 and parameter[1][@type='byte[]']]"
			[Register ("GetData", "([B)V", "GetGetData_arrayBHandler")]
			public virtual unsafe void GetData (byte[] cmddata)
			{
				// Used as an out-buffer: the caller's array is copied into a new Java array, the
				// Java method writes into that copy, and the finally block copies it back.
				// Example: pass new byte[8]; if Java fills the first 3 bytes, cmddata[0..2] hold
				// them afterwards and the other 5 keep their old values.
				const string __id = "GetData.([B)V";
				IntPtr native_cmddata = JNIEnv.NewArray (cmddata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_cmddata);
					_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
				} finally {
					// The copy-back runs in finally, so it also happens when the Java call throws.
					// The guard skips both the copy and the reference delete when no managed array
					// was given.
					if (cmddata != null) {
						JNIEnv.CopyArray (native_cmddata, cmddata);
						JNIEnv.DeleteLocalRef (native_cmddata);
					}
					// Keeps the managed buffer reachable until the copy-back has finished.
					GC.KeepAlive (cmddata);
				}
			}

			static Delegate cb_SData;
#pragma warning disable 0169
			static Delegate GetSDataHandler ()
			{
				if (cb_SData == null)
					cb_SData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_B) n_SData);
				return cb_SData;
			}

			/// <summary>
			/// Returns the override's value unchanged as a Java byte.
			/// </summary>
			static sbyte n_SData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.SData ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/method[@name='SData' and count(parameter)=0]"
			[Register ("SData", "()B", "GetSDataHandler")]
			public virtual unsafe sbyte SData ()
			{
				// Returns sbyte because a Java byte is signed: a Java value of -1 arrives as sbyte
				// -1, which reads as 255 if cast to byte.
				const string __id = "SData.()B";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualSByteMethod (__id, this, null);
					return __rm;
				} finally {
				}
			}

			static Delegate cb_Status;
#pragma warning disable 0169
			static Delegate GetStatusHandler ()
			{
				if (cb_Status == null)
					cb_Status = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Status);
				return cb_Status;
			}

			/// <summary>
			/// ToLocalJniHandle hands Java a new local reference to the StatusE object the override
			/// returned.
			/// </summary>
			static IntPtr n_Status (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902DataCmdReturn __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902DataCmdReturn> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.ToLocalJniHandle (__this.Status ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902DataCmdReturn']/method[@name='Status' and count(parameter)=0]"
			[Register ("Status", "()Lcom/garveza/r902Command$StatusE;", "GetStatusHandler")]
			public virtual unsafe global::Com.Garveza.R902Command.StatusE Status ()
			{
				// Wraps the returned Java object as StatusE, taking over the local reference from
				// the call.
				const string __id = "Status.()Lcom/garveza/r902Command$StatusE;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.StatusE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
		/// <summary>
		/// <para><c> r902 Fet tags </c></para>
		/// </summary>
		/// <remarks><para><c> r902 Fet tags </c></para></remarks>
		/// <format type="csharp" args="P=Com.Garveza" />
		[global::Android.Runtime.Register ("com/garveza/r902Command$R902FetTags", DoNotGenerateAcw=true)]
		public class R902FetTags : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for the Java inner class r902Command$R902FetTags.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902FetTags", typeof (R902FetTags));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an already existing Java R902FetTags object.
			/// </summary>
			protected R902FetTags (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902FetTags']/constructor[@name='R902FetTags' and count(parameter)=2 and parameter[1][@type='com.garveza.r902Command'] and parameter[2][@type='int']]"
			[Register (".ctor", "(Lcom/garveza/r902Command;I)V", "")]
			public unsafe R902FetTags (global::Com.Garveza.R902Command __self, int metaflag) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Signature for the outer instance plus one int, giving
				// "(Lcom/garveza/r902Command;I)V" when the enclosing type maps to
				// com/garveza/r902Command.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";I)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					// metaflag is passed through unchanged as a Java int; this wrapper applies no
					// range check to it.
					__args [1] = new JniArgumentValue (metaflag);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// This type's own callback slot; a nested class has its own statics, so it does not
			/// share the R902Filter field of the same name.
			/// </summary>
			static Delegate cb_To_CmdData;
#pragma warning disable 0169
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData);
				return cb_To_CmdData;
			}

			/// <summary>
			/// Builds a Java primitive byte array from the override's managed result.
			/// </summary>
			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902FetTags __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902FetTags> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.To_CmdData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902FetTags']/method[@name='To_CmdData' and count(parameter)=0]"
			[Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[] To_CmdData ()
			{
				// Returns a managed copy of the Java byte array produced by To_CmdData.
				const string __id = "To_CmdData.()[B";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				} finally {
				}
			}

			static Delegate cb_To_CmdData_Byte;
#pragma warning disable 0169
			static Delegate GetTo_CmdData_ByteHandler ()
			{
				if (cb_To_CmdData_Byte == null)
					cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData_Byte);
				return cb_To_CmdData_Byte;
			}

			/// <summary>
			/// Builds a Java array of java.lang.Byte objects rather than primitive bytes, matching
			/// the [Ljava/lang/Byte; return type of the Java method.
			/// </summary>
			static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902FetTags __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902FetTags> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray<global::Java.Lang.Byte> (__this.To_CmdData_Byte ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902FetTags']/method[@name='To_CmdData_Byte' and count(parameter)=0]"
			[Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
			public virtual unsafe global::Java.Lang.Byte[] To_CmdData_Byte ()
			{
				// Each element of the result is a separate Java Byte wrapper object; To_CmdData
				// gives the same kind of data as a primitive byte[].
				const string __id = "To_CmdData_Byte.()[Ljava/lang/Byte;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return (global::Java.Lang.Byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
				} finally {
				}
			}

		}
		/// <summary>
		/// <para><c> r902 Filter </c></para>
		/// </summary>
		/// <remarks><para><c> r902 Filter </c></para></remarks>
		/// <format type="csharp" args="P=Com.Garveza" />
		[global::Android.Runtime.Register ("com/garveza/r902Command$R902Filter", DoNotGenerateAcw=true)]
		public class R902Filter : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for the Java inner class r902Command$R902Filter, shared by its three
			/// constructors and all methods below.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902Filter", typeof (R902Filter));

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java filter object without running a Java constructor.
			/// </summary>
			protected R902Filter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/constructor[@name='R902Filter' and count(parameter)=3 and parameter[1][@type='com.garveza.r902Command'] and parameter[2][@type='byte[]'] and parameter[3][@type='int']]"
			[Register (".ctor", "(Lcom/garveza/r902Command;[BI)V", "")]
			public unsafe R902Filter (global::Com.Garveza.R902Command __self, byte[] tagid, int bitlength) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// First overload: tag id bytes plus a bit length, after the hidden outer-instance
				// argument.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";[BI)V";
				if (Handle != IntPtr.Zero)
					return;

				// tagid is copied into a new Java array for the constructor. The finally block
				// copies any bytes the Java constructor changed back into the caller's array.
				IntPtr native_tagid = JNIEnv.NewArray (tagid);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (native_tagid);
					__args [2] = new JniArgumentValue (bitlength);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// For a null tagid, the copy-back and delete are both skipped.
					if (tagid != null) {
						JNIEnv.CopyArray (native_tagid, tagid);
						JNIEnv.DeleteLocalRef (native_tagid);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (tagid);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/constructor[@name='R902Filter' and count(parameter)=2 and parameter[1][@type='com.garveza.r902Command'] and parameter[2][@type='com.garveza.Gen2.Gen2TagFilter']]"
			[Register (".ctor", "(Lcom/garveza/r902Command;Lcom/garveza/Gen2$Gen2TagFilter;)V", "")]
			public unsafe R902Filter (global::Com.Garveza.R902Command __self, global::Com.Garveza.Gen2.Gen2TagFilter g2filter) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Second overload: builds the filter from a Gen2.Gen2TagFilter object, with a null
				// filter passed to Java as a null reference.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";Lcom/garveza/Gen2$Gen2TagFilter;)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (g2filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) g2filter).Handle);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Both managed arguments are kept reachable until the Java constructor has
					// returned, since only their raw handles were passed.
					GC.KeepAlive (__self);
					GC.KeepAlive (g2filter);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/constructor[@name='R902Filter' and count(parameter)=5 and parameter[1][@type='com.garveza.r902Command'] and parameter[2][@type='com.garveza.r902Command.FilterBankE'] and parameter[3][@type='int'] and parameter[4][@type='byte[]'] and parameter[5][@type='int']]"
			[Register (".ctor", "(Lcom/garveza/r902Command;Lcom/garveza/r902Command$FilterBankE;I[BI)V", "")]
			public unsafe R902Filter (global::Com.Garveza.R902Command __self, global::Com.Garveza.R902Command.FilterBankE pbank, int bitstraddr, byte[] pfilterdata, int bitlength) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Third overload: the signature lists object, enum object, int, byte array, int,
				// and the __args slots below must stay in exactly that order.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";Lcom/garveza/r902Command$FilterBankE;I[BI)V";
				if (Handle != IntPtr.Zero)
					return;

				// Only the filter data needs a Java array copy; the bank travels as its existing
				// Java handle and the two ints as plain values.
				IntPtr native_pfilterdata = JNIEnv.NewArray (pfilterdata);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					__args [0] = new JniArgumentValue (__self == null ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
					__args [1] = new JniArgumentValue (pbank == null ? IntPtr.Zero : ((global::Java.Lang.Object) pbank).Handle);
					// bitstraddr and bitlength are passed unchanged as Java ints, with no range
					// check in this wrapper.
					__args [2] = new JniArgumentValue (bitstraddr);
					__args [3] = new JniArgumentValue (native_pfilterdata);
					__args [4] = new JniArgumentValue (bitlength);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies any changes the Java constructor made back into pfilterdata, then
					// frees the local array reference; skipped for null.
					if (pfilterdata != null) {
						JNIEnv.CopyArray (native_pfilterdata, pfilterdata);
						JNIEnv.DeleteLocalRef (native_pfilterdata);
					}
					GC.KeepAlive (__self);
					GC.KeepAlive (pbank);
					GC.KeepAlive (pfilterdata);
				}
			}

			/// <summary>
			/// Cached callback for FBank, created on first request by GetFBankHandler.
			/// </summary>
			static Delegate cb_FBank;
#pragma warning disable 0169
			static Delegate GetFBankHandler ()
			{
				if (cb_FBank == null)
					cb_FBank = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_FBank);
				return cb_FBank;
			}

			static IntPtr n_FBank (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902Filter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Filter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Returns a new local reference to the FilterBankE the override produced, for the
				// Java caller.
				return JNIEnv.ToLocalJniHandle (__this.FBank ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/method[@name='FBank' and count(parameter)=0]"
			[Register ("FBank", "()Lcom/garveza/r902Command$FilterBankE;", "GetFBankHandler")]
			public virtual unsafe global::Com.Garveza.R902Command.FilterBankE FBank ()
			{
				// Wraps the Java FilterBankE result, taking over the returned local reference.
				const string __id = "FBank.()Lcom/garveza/r902Command$FilterBankE;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.FilterBankE> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

			static Delegate cb_To_CmdData;
#pragma warning disable 0169
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_CmdData);
				return cb_To_CmdData;
			}

			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902Filter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Filter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Builds a Java byte array from the managed override's result.
				return JNIEnv.NewArray (__this.To_CmdData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/method[@name='To_CmdData' and count(parameter)=0]"
			[Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[] To_CmdData ()
			{
				// Calls the Java To_CmdData method virtually and returns a managed copy of its
				// byte array.
				const string __id = "To_CmdData.()[B";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
				} finally {
				}
			}

			/// <summary>
			/// Cached callback for To_ModuleTech_Type.
			/// </summary>
			static Delegate cb_To_ModuleTech_Type;
#pragma warning disable 0169
			static Delegate GetTo_ModuleTech_TypeHandler ()
			{
				if (cb_To_ModuleTech_Type == null)
					cb_To_ModuleTech_Type = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_To_ModuleTech_Type);
				return cb_To_ModuleTech_Type;
			}

			static IntPtr n_To_ModuleTech_Type (IntPtr jnienv, IntPtr native__this)
			{
				global::Com.Garveza.R902Command.R902Filter __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902Filter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// Converts the override's Gen2TagFilter into a local reference for the Java
				// caller.
				return JNIEnv.ToLocalJniHandle (__this.To_ModuleTech_Type ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902Filter']/method[@name='To_ModuleTech_Type' and count(parameter)=0]"
			[Register ("To_ModuleTech_Type", "()Lcom/garveza/Gen2$Gen2TagFilter;", "GetTo_ModuleTech_TypeHandler")]
			public virtual unsafe global::Com.Garveza.Gen2.Gen2TagFilter To_ModuleTech_Type ()
			{
				// Returns a Gen2.Gen2TagFilter, the same type the second constructor accepts.
				const string __id = "To_ModuleTech_Type.()Lcom/garveza/Gen2$Gen2TagFilter;";
			try {
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
				}
			}

		}
		/// <summary>
		/// <para><c> r902 Frequency </c></para>
		/// </summary>
		/// <remarks><para><c> r902 Frequency </c></para></remarks>
		/// <format type="csharp" args="P=Com.Garveza" />
		[global::Android.Runtime.Register ("com/garveza/r902Command$R902Frequency", DoNotGenerateAcw=true)]
		public partial class R902Frequency : global::Java.Lang.Object {

			/// <summary>
			/// Each field caches the JNI callback delegate for the method its name encodes. The
			/// Sort slot's name also carries its parameter type, so it cannot collide with another
			/// overload.
			/// </summary>
			static Delegate cb_Sort_Lcom_garveza_r902Command_R902Frequency_;
			static Delegate cb_To_CmdData;
			static Delegate cb_To_CmdData_Byte;

			/// <summary>
			/// JNI class handle read from this type's lookup table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the runtime this type's lookup table for instance calls.
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				// Class handle that virtual calls compare against to tell this exact type from a
				// managed subclass.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}
		}
	}
}
