/*
 * Wraps the Java class R902MetadataFlag, which is built either from a byte array or from an int.
 * Once it is built, four boolean queries, an int length query and two byte-array conversions each
 * forward to the Java method of the same name. Each of these methods also has a lazily cached
 * delegate and a static entry point for calls coming from Java. The entry point turns the Java
 * object back into its managed wrapper and runs the virtual method, so managed overrides take
 * effect.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	public partial class R902Command {
		// /* scope: 'public' */
		// /* declared_class_name: 'R902Command.R902MetadataFlag' */
		[global::Android.Runtime.RegisterAttribute ("com/garveza/r902Command$R902MetadataFlag", DoNotGenerateAcw=true)]
		public class R902MetadataFlag : Java.Lang.Object {

			/// <summary>
			/// JNI class handle of the Java class, fetched from the shared peer-member table. It
			/// hides the base class member of the same name.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returning this type's table makes calls that go through the Java.Lang.Object base
			/// resolve against this Java class rather than the base's.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// These two overrides report this binding's Java class handle and managed type to the
			/// Java.Lang.Object base, in place of the base's own.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps a Java object that already exists, and no Java constructor runs. The transfer
			/// value tells the base how to treat the passed reference.
			/// </summary>
			protected R902MetadataFlag (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register (".ctor", "(Lcom/garveza/r902Command;[B)V", "")]
			public unsafe R902MetadataFlag (global::Com.Garveza.R902Command __self, byte[] mflagbyte) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(Lcom/garveza/r902Command;[B)V";
				// With a peer already attached the method returns before any Java array is
				// allocated, so nothing is left to free.
				if (Handle != IntPtr.Zero)
					return;

				// Copies the managed bytes into a new Java array, whose local reference becomes
				// the second constructor argument.
				IntPtr native_mflagbyte = global::Android.Runtime.JNIEnv.NewArray (mflagbyte);
				try {
										JniArgumentValue* __args = stackalloc JniArgumentValue [2];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (native_mflagbyte);
				// Allocates the Java object and attaches its local reference to this wrapper.
				// FinishCreateInstance then runs the Java constructor, which needs the handle set
				// first.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// After the call the Java array is copied back over mflagbyte, so changes the
					// Java constructor made appear in the caller's array. The local reference is
					// then deleted. Both steps are skipped when mflagbyte is null.
					if (mflagbyte != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_mflagbyte, mflagbyte);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mflagbyte);
					}
					// Keeps both arguments reachable until the JNI work is done, so the handles
					// and array stay valid.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (mflagbyte);
				}
			}

			/// <summary>
			/// Same creation path with a plain int. No array needs copying or freeing, so only
			/// __self is kept alive.
			/// </summary>
			[Register (".ctor", "(Lcom/garveza/r902Command;I)V", "")]
			public unsafe R902MetadataFlag (global::Com.Garveza.R902Command __self, int mflag) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				string __id = "(Lcom/garveza/r902Command;I)V";
				if (Handle != IntPtr.Zero)
					return;

				try {
										JniArgumentValue* __args = stackalloc JniArgumentValue [2];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (mflag);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::System.GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Static delegate cache, null until the first handler lookup.
			/// </summary>
			static Delegate cb_AntennaID;
#pragma warning disable 0169
			/// <summary>
			/// Wraps n_AntennaID in a delegate on first use and returns the cached one afterwards.
			/// The Register attribute on AntennaID names this method as its connector.
			/// </summary>
			static Delegate GetAntennaIDHandler ()
			{
				if (cb_AntennaID == null)
					cb_AntennaID = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_AntennaID);
				return cb_AntennaID;
			}

			/// <summary>
			/// Entry point for Java calls. It finds the wrapper for native__this without taking
			/// over the reference, then calls AntennaID virtually so a managed override runs.
			/// </summary>
			static bool n_AntennaID (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).AntennaID ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='AntennaID' and count(parameter)=0]"
			[Register ("AntennaID", "()Z", "GetAntennaIDHandler")]
			public virtual unsafe bool AntennaID ()
			{
								// Invokes the Java method by name and the signature ()Z, meaning
								// no arguments and a boolean result.
								return _members.InstanceMethods.InvokeVirtualBooleanMethod ("AntennaID.()Z", this, null);
			}

			static Delegate cb_Frequency;
#pragma warning disable 0169
			static Delegate GetFrequencyHandler ()
			{
				if (cb_Frequency == null)
					cb_Frequency = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Frequency);
				return cb_Frequency;
			}

			static bool n_Frequency (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Frequency ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='Frequency' and count(parameter)=0]"
			[Register ("Frequency", "()Z", "GetFrequencyHandler")]
			public virtual unsafe bool Frequency ()
			{
								return _members.InstanceMethods.InvokeVirtualBooleanMethod ("Frequency.()Z", this, null);
			}

			static Delegate cb_MetaDataLenth;
#pragma warning disable 0169
			static Delegate GetMetaDataLenthHandler ()
			{
				if (cb_MetaDataLenth == null)
					cb_MetaDataLenth = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_MetaDataLenth);
				return cb_MetaDataLenth;
			}

			static int n_MetaDataLenth (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).MetaDataLenth ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='MetaDataLenth' and count(parameter)=0]"
			[Register ("MetaDataLenth", "()I", "GetMetaDataLenthHandler")]
			public virtual unsafe int MetaDataLenth ()
			{
								// The name string must match the Java method exactly, because the
								// method is looked up by this name and signature. The int result
								// is returned unchanged.
								return _members.InstanceMethods.InvokeVirtualInt32Method ("MetaDataLenth.()I", this, null);
			}

			static Delegate cb_Rssi;
#pragma warning disable 0169
			static Delegate GetRssiHandler ()
			{
				if (cb_Rssi == null)
					cb_Rssi = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_Rssi);
				return cb_Rssi;
			}

			static bool n_Rssi (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).Rssi ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='Rssi' and count(parameter)=0]"
			[Register ("Rssi", "()Z", "GetRssiHandler")]
			public virtual unsafe bool Rssi ()
			{
								return _members.InstanceMethods.InvokeVirtualBooleanMethod ("Rssi.()Z", this, null);
			}

			static Delegate cb_TagReadDataCount;
#pragma warning disable 0169
			static Delegate GetTagReadDataCountHandler ()
			{
				if (cb_TagReadDataCount == null)
					cb_TagReadDataCount = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, bool>) n_TagReadDataCount);
				return cb_TagReadDataCount;
			}

			static bool n_TagReadDataCount (IntPtr jnienv, IntPtr native__this)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).TagReadDataCount ();
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='TagReadDataCount' and count(parameter)=0]"
			[Register ("TagReadDataCount", "()Z", "GetTagReadDataCountHandler")]
			public virtual unsafe bool TagReadDataCount ()
			{
								return _members.InstanceMethods.InvokeVirtualBooleanMethod ("TagReadDataCount.()Z", this, null);
			}

			static Delegate cb_To_CmdData;
#pragma warning disable 0169
			/// <summary>
			/// The delegate type returns IntPtr because the byte array goes back to Java as a
			/// handle.
			/// </summary>
			static Delegate GetTo_CmdDataHandler ()
			{
				if (cb_To_CmdData == null)
					cb_To_CmdData = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_To_CmdData);
				return cb_To_CmdData;
			}

			static IntPtr n_To_CmdData (IntPtr jnienv, IntPtr native__this)
			{
				// Copies the managed result into a new Java byte array and returns its handle to
				// the Java caller.
				return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).To_CmdData ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='To_CmdData' and count(parameter)=0]"
			[Register ("To_CmdData", "()[B", "GetTo_CmdDataHandler")]
			public virtual unsafe byte[] To_CmdData ()
			{
								// Converts the returned Java byte array into a managed byte[] and
								// frees the local reference that came back.
								return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("To_CmdData.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			static Delegate cb_To_CmdData_Byte;
#pragma warning disable 0169
			static Delegate GetTo_CmdData_ByteHandler ()
			{
				if (cb_To_CmdData_Byte == null)
					cb_To_CmdData_Byte = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_To_CmdData_Byte);
				return cb_To_CmdData_Byte;
			}

			static IntPtr n_To_CmdData_Byte (IntPtr jnienv, IntPtr native__this)
			{
				return JNIEnv.NewArray(global::Java.Lang.Object.GetObject<global::Com.Garveza.R902Command.R902MetadataFlag> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).To_CmdData_Byte ());
			}
#pragma warning restore 0169

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='r902Command.R902MetadataFlag']/method[@name='To_CmdData_Byte' and count(parameter)=0]"
			[Register ("To_CmdData_Byte", "()[Ljava/lang/Byte;", "GetTo_CmdData_ByteHandler")]
			public virtual unsafe global::Java.Lang.Byte[]? To_CmdData_Byte ()
			{
								// Boxed variant whose elements are java.lang.Byte objects. The
								// nullable return allows Java to hand back a null array.
								return (global::Java.Lang.Byte[]?) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("To_CmdData_Byte.()[Ljava/lang/Byte;", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Java.Lang.Byte));
			}

			/// <summary>
			/// Peer-member table for the nested Java class R902MetadataFlag of r902Command. It is
			/// created once when the type initializes and used by every member above.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/r902Command$R902MetadataFlag", typeof (R902Command.R902MetadataFlag));
		}
	}
}
