/*
 * Wraps the Java class R902OpSendData. Four public constructors fill it with different argument
 * sets, and all of them take a timeout, a filter and a password. Some also add a Gen2.MemBankE
 * object, block positions, a data array, a metadata flag or a write mode. Each public constructor
 * copies its byte arrays into new Java arrays and passes all arguments to the Java constructor. It
 * then copies the arrays back and frees their references. The first signature parameter is
 * computed at run time rather than fixed.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {
	public partial class R902Command {
		// /* scope: 'public' */
		// /* declared_class_name: 'R902Command.R902OpSendData' */
		[global::Android.Runtime.RegisterAttribute ("com/garveza/r902Command$R902OpSendData", DoNotGenerateAcw=true)]
		public partial class R902OpSendData : Java.Lang.Object {

			/// <summary>
			/// JNI class handle for this Java class, taken from the shared peer-member table.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Exposing _members lets the Java.Lang.Object base resolve its calls against this Java
			/// class.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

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
			/// Wraps a Java object that already exists, and no Java constructor runs.
			/// </summary>
			protected R902OpSendData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[Register (".ctor", "(Lcom/garveza/r902Command;ILcom/garveza/r902Command$R902Filter;[B)V", "")]
			public unsafe R902OpSendData (global::Com.Garveza.R902Command __self, int killtimeout, global::Com.Garveza.R902Command.R902Filter killrfilter, byte[] killpassword) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{

				// The first parameter type comes from the JNI name of the type that declares the
				// runtime type. For an R902OpSendData instance, that declaring type is the
				// enclosing R902Command.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (base.GetType().DeclaringType) + ";ILcom/garveza/r902Command$R902Filter;[B)V";
				// This check comes before any array allocation, so an early return leaves no Java
				// array to free.
				if (Handle != IntPtr.Zero)
					return;

				// The password goes to Java as a fresh Java byte array, whose local reference the
				// finally block deletes.
				IntPtr native_killpassword = global::Android.Runtime.JNIEnv.NewArray (killpassword);
				try {
										// Four slots in Java parameter order: __self, the int
										// timeout, the filter handle (zero when null) and the
										// password array.
										JniArgumentValue* __args = stackalloc JniArgumentValue [4];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (killtimeout);
				__args [2] = new JniArgumentValue ((killrfilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) killrfilter).Handle);
				__args [3] = new JniArgumentValue (native_killpassword);
				// Allocates the Java object and attaches its local reference. FinishCreateInstance
				// then runs the constructor, which needs the handle set first.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies whatever the Java constructor left in the array back into
					// killpassword, then deletes the local reference. Both steps are skipped for a
					// null password.
					if (killpassword != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_killpassword, killpassword);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_killpassword);
					}
					// Keeps every managed argument reachable until the JNI calls end, so their
					// handles stay valid.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (killrfilter);
					global::System.GC.KeepAlive (killpassword);
				}
			}

			[Register (".ctor", "(Lcom/garveza/r902Command;I[BLcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[BLcom/garveza/r902Command$WriteWayE;)V", "")]
			public unsafe R902OpSendData (global::Com.Garveza.R902Command __self, int initimeout, byte[] epcdata, global::Com.Garveza.R902Command.R902Filter initrfilter, global::Com.Garveza.R902Command.R902MetadataFlag initrmf, byte[] initpassword, global::Com.Garveza.R902Command.WriteWayE wwe) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{

				// Same runtime-built first parameter, followed in Java order by an int, a byte
				// array, the filter, the metadata flag, a byte array and the write mode.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (base.GetType().DeclaringType) + ";I[BLcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[BLcom/garveza/r902Command$WriteWayE;)V";
				if (Handle != IntPtr.Zero)
					return;

				// Both arrays are converted before the try, so the finally block frees them even
				// if creation throws.
				IntPtr native_epcdata = global::Android.Runtime.JNIEnv.NewArray (epcdata);
				IntPtr native_initpassword = global::Android.Runtime.JNIEnv.NewArray (initpassword);
				try {
										// Seven slots. epcdata and initpassword travel as Java
										// array handles, and peer objects travel as handles or as
										// zero for null.
										JniArgumentValue* __args = stackalloc JniArgumentValue [7];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (initimeout);
				__args [2] = new JniArgumentValue (native_epcdata);
				__args [3] = new JniArgumentValue ((initrfilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) initrfilter).Handle);
				__args [4] = new JniArgumentValue ((initrmf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) initrmf).Handle);
				__args [5] = new JniArgumentValue (native_initpassword);
				__args [6] = new JniArgumentValue ((wwe == null) ? IntPtr.Zero : ((global::Java.Lang.Object) wwe).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Each array is copied back and freed separately, so a null epcdata does not
					// stop initpassword from being handled.
					if (epcdata != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_epcdata, epcdata);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_epcdata);
					}
					if (initpassword != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_initpassword, initpassword);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_initpassword);
					}
					// Every reference-type argument stays reachable until here.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (epcdata);
					global::System.GC.KeepAlive (initrfilter);
					global::System.GC.KeepAlive (initrmf);
					global::System.GC.KeepAlive (initpassword);
					global::System.GC.KeepAlive (wwe);
				}
			}

			[Register (".ctor", "(Lcom/garveza/r902Command;ILcom/garveza/Gen2$MemBankE;IILcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[B)V", "")]
			public unsafe R902OpSendData (global::Com.Garveza.R902Command __self, int readtimeout, global::Com.Garveza.Gen2.MemBankE readbank, int readstartblck, int readblkcnt, global::Com.Garveza.R902Command.R902Filter readrfilter, global::Com.Garveza.R902Command.R902MetadataFlag readrmf, byte[] readpassword) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{

				// This signature puts a Gen2.MemBankE object, then readstartblck and readblkcnt as
				// ints, between the timeout and the filter.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (base.GetType().DeclaringType) + ";ILcom/garveza/Gen2$MemBankE;IILcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[B)V";
				if (Handle != IntPtr.Zero)
					return;

				// Only readpassword is a byte array in this constructor, so it is the one Java
				// array to create and free.
				IntPtr native_readpassword = global::Android.Runtime.JNIEnv.NewArray (readpassword);
				try {
										JniArgumentValue* __args = stackalloc JniArgumentValue [8];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (readtimeout);
				// readbank is passed like the other peer objects: its handle, or zero when it is
				// null.
				__args [2] = new JniArgumentValue ((readbank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) readbank).Handle);
				__args [3] = new JniArgumentValue (readstartblck);
				__args [4] = new JniArgumentValue (readblkcnt);
				__args [5] = new JniArgumentValue ((readrfilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) readrfilter).Handle);
				__args [6] = new JniArgumentValue ((readrmf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) readrmf).Handle);
				__args [7] = new JniArgumentValue (native_readpassword);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copy-back and delete run only for a non-null readpassword.
					if (readpassword != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_readpassword, readpassword);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_readpassword);
					}
					// The int arguments were copied into their slots by value, so only the object
					// arguments need keeping alive.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (readbank);
					global::System.GC.KeepAlive (readrfilter);
					global::System.GC.KeepAlive (readrmf);
					global::System.GC.KeepAlive (readpassword);
				}
			}

			[Register (".ctor", "(Lcom/garveza/r902Command;ILcom/garveza/Gen2$MemBankE;I[BLcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[BLcom/garveza/r902Command$WriteWayE;)V", "")]
			public unsafe R902OpSendData (global::Com.Garveza.R902Command __self, int writetimeout, global::Com.Garveza.Gen2.MemBankE writebank, int writestartblck, byte[] wdata, global::Com.Garveza.R902Command.R902Filter writerfilter, global::Com.Garveza.R902Command.R902MetadataFlag writermf, byte[] writepassword, global::Com.Garveza.R902Command.WriteWayE wwe) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{

				// After __self come, in Java order: the int timeout, the bank, writestartblck,
				// wdata, the filter, the metadata flag, writepassword and the write mode.
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (base.GetType().DeclaringType) + ";ILcom/garveza/Gen2$MemBankE;I[BLcom/garveza/r902Command$R902Filter;Lcom/garveza/r902Command$R902MetadataFlag;[BLcom/garveza/r902Command$WriteWayE;)V";
				if (Handle != IntPtr.Zero)
					return;

				// wdata and writepassword each get their own Java array, filled from the managed
				// arrays.
				IntPtr native_wdata = global::Android.Runtime.JNIEnv.NewArray (wdata);
				IntPtr native_writepassword = global::Android.Runtime.JNIEnv.NewArray (writepassword);
				try {
										JniArgumentValue* __args = stackalloc JniArgumentValue [9];
__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : ((global::Java.Lang.Object) __self).Handle);
				__args [1] = new JniArgumentValue (writetimeout);
				__args [2] = new JniArgumentValue ((writebank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) writebank).Handle);
				__args [3] = new JniArgumentValue (writestartblck);
				__args [4] = new JniArgumentValue (native_wdata);
				__args [5] = new JniArgumentValue ((writerfilter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) writerfilter).Handle);
				__args [6] = new JniArgumentValue ((writermf == null) ? IntPtr.Zero : ((global::Java.Lang.Object) writermf).Handle);
				__args [7] = new JniArgumentValue (native_writepassword);
				__args [8] = new JniArgumentValue ((wwe == null) ? IntPtr.Zero : ((global::Java.Lang.Object) wwe).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// After construction wdata and writepassword receive any bytes Java changed,
					// and then their local references are deleted. A null array skips both steps.
					if (wdata != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_wdata, wdata);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_wdata);
					}
					if (writepassword != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_writepassword, writepassword);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_writepassword);
					}
					// Seven reference-type arguments are kept alive here, from __self through wwe.
					global::System.GC.KeepAlive (__self);
					global::System.GC.KeepAlive (writebank);
					global::System.GC.KeepAlive (wdata);
					global::System.GC.KeepAlive (writerfilter);
					global::System.GC.KeepAlive (writermf);
					global::System.GC.KeepAlive (writepassword);
					global::System.GC.KeepAlive (wwe);
				}
			}

			/// <summary>
			/// Static fields, so each one is shared by every instance of this type. Both start out
			/// null.
			/// </summary>
			static Delegate cb_To_CmdData;

			static Delegate cb_To_CmdData_Byte;
		}
	}
}
