/*
 * Exposes three nested types of a Java reader class to managed code over JNI: an enum wrapper, a
 * sealed data object and a one-getter interface. UserMode reads its two constants and calls
 * valueOf and values on the Java class each time they are used. VersionInfo reads and writes a
 * Java array field through instance field accessors. Each class keeps one static JniPeerMembers
 * table. Every field lookup, method call and constructor goes through that table by name plus JNI
 * signature, so those strings must match the Java declarations exactly or the lookup fails at run
 * time.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;

namespace Com.Thingmagic
{
	public partial class SerialReader : Reader
	{
		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.UserMode']"
		public sealed partial class UserMode : global::Java.Lang.Enum
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.UserMode']/field[@name='PORTAL']"
			[Register("PORTAL")]
			public static global::Com.Thingmagic.SerialReader.UserMode Portal
			{
				get {

					// Each read fetches the static field again and wraps the returned local
					// reference. TransferLocalRef hands that reference to the wrapper, so callers
					// must not delete it themselves.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.UserMode>(_members.StaticFields.GetObjectValue("PORTAL.Lcom/thingmagic/SerialReader$UserMode;").Handle, JniHandleOwnership.TransferLocalRef);}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.UserMode']/field[@name='PRINTER']"
			[Register("PRINTER")]
			public static global::Com.Thingmagic.SerialReader.UserMode Printer
			{
				get {

					// The field key is the field name, a dot, then its JNI type signature. If
					// either part differs from the Java field, the lookup fails when the property
					// is read.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.UserMode>(_members.StaticFields.GetObjectValue("PRINTER.Lcom/thingmagic/SerialReader$UserMode;").Handle, JniHandleOwnership.TransferLocalRef);}
			}


			internal static new IntPtr class_ref {
				get {
					// Raw handle of the Java class held by _members. The new modifier hides the
					// member of the same name that the base class declares.
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override JniPeerMembers JniPeerMembers {
				get {
					// Returns the per-type member table, so members reached through the base class
					// resolve against this Java class rather than java.lang.Enum.
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// Reports the same Java class handle as class_ref, paired with ThresholdType below
				// as this wrapper's binding boundary.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// The managed type that _members was built for, which is UserMode itself.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java reference; transfer tells the wrapper whether it takes
			/// ownership of the handle or must leave it alone.
			/// </summary>
			internal UserMode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.UserMode']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$UserMode;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.UserMode ValueOf (string name)
			{
				// NewString makes a local Java string reference. The finally block deletes it
				// whether valueOf returns or throws, and Java's valueOf throws for a name that
				// matches no constant.
				IntPtr native_name = JNIEnv.NewString (name);
				try 				{
					// One argument slot on the stack, valid only for the duration of this call,
					// which is why the method is unsafe.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$UserMode;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.UserMode> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.UserMode']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/thingmagic/SerialReader$UserMode;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.UserMode[] Values ()
			{
				// Java's values returns a fresh array on each call. GetArray turns it into a
				// managed array of UserMode wrappers and takes over the local array reference.
				return (global::Com.Thingmagic.SerialReader.UserMode[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/thingmagic/SerialReader$UserMode;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SerialReader.UserMode));
			}

			/// <summary>
			/// Static table naming the Java class and its managed peer type; all members above
			/// resolve fields and methods through it.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/SerialReader$UserMode", typeof (UserMode));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.VersionInfo']"
		[global::Android.Runtime.Register("com/thingmagic/SerialReader$VersionInfo", DoNotGenerateAcw = true)]
		public sealed class VersionInfo : global::Java.Lang.Object
		{

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.VersionInfo']/field[@name='protocols']"
			[Register("protocols")]
			public IList<global::Com.Thingmagic.TagProtocol> Protocols {
				get {
					// Key combining the field name with the JNI signature of a TagProtocol array;
					// the setter uses the identical string.
					const string __id = "protocols.[Lcom/thingmagic/TagProtocol;";

					var __v = _members.InstanceFields.GetObjectValue (__id, this);
					// Builds the managed list from the Java array reference and hands ownership of
					// the local reference to the conversion.
					return global::Android.Runtime.JavaArray<global::Com.Thingmagic.TagProtocol>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					const string __id = "protocols.[Lcom/thingmagic/TagProtocol;";
					// Converts the managed list into a new local Java array. The field store keeps
					// the array reachable on the Java side, so the local reference can be deleted
					// in finally.
					IntPtr native_value = global::Android.Runtime.JavaArray<global::Com.Thingmagic.TagProtocol>.ToLocalJniHandle (value);

					try {
						_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
					} finally {
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override JniPeerMembers JniPeerMembers {
				get {
					return _members;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			internal VersionInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.VersionInfo']/constructor[@name='SerialReader.VersionInfo' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe VersionInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A nonzero handle means a Java instance is already attached, for example through
				// a subclass, so a second Java object must not be created.
				if (Handle != IntPtr.Zero)
					return;

				// Start, SetHandle and Finish must stay in this order: the Java instance is
				// created, bound to this wrapper, and only then finished with the no-argument
				// constructor.
				var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/SerialReader$VersionInfo", typeof (VersionInfo));
		}

		// Metadata.xml XPath interface reference: path="//package[@name='com.thingmagic']/interface[@name='SerialReader.ProtocolConfiguration']"
		[Register ("com/thingmagic/SerialReader$ProtocolConfiguration", "", "Com.Thingmagic.SerialReader/IProtocolConfigurationInvoker")]
		public interface IProtocolConfiguration : global::Android.Runtime.IJavaObject, global::System.IDisposable, global::Java.Interop.IJavaPeerable
		{

			/// <summary>
			/// Read-only int mapped to the Java getValue method; calls on Java-created instances go
			/// through the invoker type named in the Register attribute.
			/// </summary>
			int Value {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ProtocolConfiguration']/method[@name='getValue' and count(parameter)=0]"
				[Register ("getValue", "()I", "GetGetValueHandler:Com.Thingmagic.SerialReader/IProtocolConfigurationInvoker, BrilaZo")]
				get;
			}

		}
	}
}
