/*
 * Wraps the Java class R902InventorySendData so managed code can build one and read its contents.
 * The constructor passes two ints and three peer objects to the Java constructor. Each of the two
 * conversions calls the Java method of the same name and copies back either a primitive byte array
 * or an array of boxed Java bytes. Each conversion also has a cached callback delegate and a
 * static entry point, so Java calls reach the managed virtual method and any managed override.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	public partial class R902Command {
		// /* scope: 'public' */
		// /* declared_class_name: 'R902Command.R902InventorySendData' */
		public partial class R902InventorySendData : Java.Lang.Object {

			[Register (".ctor", "(Lcom/garveza/r902Command;ILcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;ILcom/garveza/r902Command$InventoryWay;)V", "")]
			public unsafe R902InventorySendData (global::Com.Garveza.R902Command __self, int ptimeout, global::Com.Garveza.R902Command.R902Filter rfilter, global::Com.Garveza.R902Command.R902MetadataFlag rmf, int pantflag, global::Com.Garveza.R902Command.InventoryWay singleop) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// The signature names the enclosing class explicitly, so it
				// matches the registered constructor whatever the runtime type is.
				string __id = "(Lcom/garveza/r902Command;ILcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;ILcom/garveza/r902Command$InventoryWay;)V";
				// A handle that is already set means a Java peer is attached, so the body stops
				// here and no second Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
										// Six JNI argument slots in the Java constructor's
										// parameter order. A null peer object goes in as a zero
										// handle, so Java receives null.
										JniArgumentValue* __args = stackalloc JniArgumentValue [6];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (ptimeout);
				__args [2] = new JniArgumentValue ((rfilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rfilter).Handle);
				__args [3] = new JniArgumentValue ((rmf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) rmf).Handle);
				__args [4] = new JniArgumentValue (pantflag);
				__args [5] = new JniArgumentValue ((singleop == null) ? IntPtr.Zero : ((global::Java.Lang.Object) singleop).Handle);
				// Creation happens in three steps. StartCreateInstance produces the Java object
				// for this signature and runtime type. SetHandle takes over its local reference.
				// Only then does FinishCreateInstance run the constructor with this, which needs
				// the handle already attached.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the managed wrappers reachable until the JNI calls finish, so the
					// handles read from them stay valid throughout.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (rfilter);
					global::System.GC.KeepAlive (rmf);
					global::System.GC.KeepAlive (singleop);
				}
			}

#pragma warning disable 0169
			/// <summary>
			/// Builds the callback delegate around n_To_CmdData on first use and caches it in a
			/// static field, so later lookups return the same delegate.
			/// </summary>
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_To_CmdData);
				return cb_To_CmdData;
			}

			/// <summary>
			/// Called from Java. It finds the managed wrapper without taking over its reference,
			/// runs To_CmdData virtually, and copies the bytes into a new Java array whose handle
			/// is returned.
			/// </summary>
			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902InventorySendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).To_CmdData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902InventorySendData']/method[@name='To_CmdData' and count(parameter)=0]"
			[Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[] To_CmdData ()
			{
								// Invokes the Java method by name and signature, with no arguments
								// and a byte[] result. TransferLocalRef makes GetArray release the
								// returned local reference after copying.
								return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("To_CmdData.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

#pragma warning disable 0169
			static Delegate GetTo_CmdData_ByteHandler ()
			{
				if (cb_To_CmdData_Byte == null)
					cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_To_CmdData_Byte);
				return cb_To_CmdData_Byte;
			}

			static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902InventorySendData> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).To_CmdData_Byte ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902InventorySendData']/method[@name='To_CmdData_Byte' and count(parameter)=0]"
			[Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
			public virtual unsafe global::Java.Lang.Byte[]? To_CmdData_Byte ()
			{
								// Same path as To_CmdData, but the elements are boxed
								// java.lang.Byte objects and the nullable result lets the array
								// come back null.
								return (global::Java.Lang.Byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("To_CmdData_Byte.()[Ljava/lang/Byte;", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
			}

			/// <summary>
			/// Peer-member table for the nested Java class R902InventorySendData of r902Command,
			/// used by every call above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902InventorySendData", typeof (R902Command.R902InventorySendData));
		}
	}
}
