/*
 * Wraps the Java class com/garveza/Gen2 and its nested Java classes as .NET types that reach the
 * Java objects through JNI. Each wrapper type has a static JniPeerMembers table tied to one JNI
 * class name; most of its members find Java fields and methods in that table by "name.signature"
 * keys, and constructors find Java constructors by their JNI signature. Constructors pack
 * arguments into a stack-allocated JniArgumentValue buffer, create the Java object in a start step
 * and a finish step, and free temporary local references in finally blocks. The nested types fall
 * into groups: operation objects deriving from TagOp that expose public Java fields, Java enums
 * with static constants plus ValueOf and Values, a set of integer bit constants, and two classes
 * whose virtual methods Java can call back into through cached marshaling delegates.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

#pragma warning disable 1591

namespace Com.Garveza {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2']"
	[global::Android.Runtime.Register ("com/garveza/Gen2", DoNotGenerateAcw=true)]
	public class Gen2 : global::Java.Lang.Object {
		/// <summary>
		/// Class handle for com/garveza/Gen2, resolved through the shared peer-member table so
		/// each lookup reuses one JNI class reference.
		/// </summary>
		internal  static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns Gen2's own member table, so field and method lookups that base-class code makes
		/// through this object resolve against com/garveza/Gen2 instead of the base class's Java
		/// type.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType report the Java class and managed type this wrapper
		/// stands for; the runtime compares them with an instance's actual type to tell a plain
		/// Gen2 from a managed subclass, which affects how virtual calls are dispatched.
		/// </summary>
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
		/// Wraps a Java object that already exists instead of creating one; transfer says whether
		/// the wrapper takes over javaReference (TransferLocalRef, after which the caller must not
		/// delete it) or leaves it with the caller (DoNotTransfer).
		/// </summary>
		protected Gen2 (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Built once during type initialization and shared by all Gen2 instances. The string must
		/// be the exact JNI class name, because a mismatch only shows up when a lookup through this
		/// table runs.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2", typeof (Gen2));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2']/constructor[@name='Gen2' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe Gen2 () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when this managed object is being attached to a Java
			// object that exists, for instance one Java created itself. Creating a second Java
			// object then would leave the first without its peer, so construction stops here.
			if (Handle != IntPtr.Zero)
				return;

			// Start step of creation: "()V" selects the no-argument Java constructor and null
			// means no arguments. Passing GetType() rather than typeof(Gen2) lets a managed
			// subclass get an instance of its own Java class.
			global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// Creation is split in two so the managed peer can take ownership of the new local
			// reference and be registered between the two steps. This matters when GetType() is a
			// managed subclass whose Java constructor may call back into managed overrides.
			SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			// Finish step, with the same signature string and arguments as the start step; the two
			// strings must stay identical so both steps address the same Java constructor.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$BlockPermaLock", DoNotGenerateAcw=true)]
		public class BlockPermaLock : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/field[@name='Bank']"
			[Register ("Bank")]
			public global::Com.Garveza.Gen2.MemBankE Bank {
				// Reads the object field through the key "Bank.Lcom/garveza/Gen2$MemBankE;", which
				// is the Java field name, a dot and the field's JNI type. TransferLocalRef makes
				// GetObject responsible for the returned local reference, so the getter leaves
				// none behind.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.InstanceFields.GetObjectValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The setter first turns the managed wrapper into a temporary local reference,
					// because SetValue takes a JniObjectReference rather than a managed object.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this, new JniObjectReference (local_value));
					} finally {
						// Deleted in finally, so the temporary reference is freed even when
						// SetValue throws. Without this step, setting the field many times in a
						// loop would fill the JNI local reference table.
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/field[@name='BlockPtr']"
			[Register ("BlockPtr")]
			public int BlockPtr {
				get {
					// Primitive fields need no reference handling: "BlockPtr.I" selects the int
					// field BlockPtr, and the value crosses JNI directly.
					return _members.InstanceFields.GetInt32Value ("BlockPtr.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("BlockPtr.I", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/field[@name='BlockRange']"
			[Register ("BlockRange")]
			public sbyte BlockRange {
				get {
					// Java byte maps to sbyte, so the field holds -128 to 127. A Java value of
					// 0xC8 reads back as -56, and bit patterns above 127 must be written as
					// unchecked((sbyte)0xC8).
					return _members.InstanceFields.GetSByteValue ("BlockRange.B", this);
				}
				set {
					_members.InstanceFields.SetValue ("BlockRange.B", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/field[@name='Mask']"
			[Register ("Mask")]
			public global::System.Collections.Generic.IList<byte> Mask {
				get {
					// The "[B" type names a Java byte[] field. The getter wraps the returned array
					// handle as an IList<byte> and takes ownership of its local reference.
					return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("Mask.[B", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// ToLocalJniHandle builds a Java byte array from the list and returns a local
					// reference to it, which the field store then uses.
					IntPtr local_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Mask.[B", this, new global::Java.Interop.JniObjectReference (local_value));
					} finally {
						// Frees only this setter's local reference. The Java field holds its own
						// reference to the array, so the stored value stays valid after this call.
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/field[@name='ReadLock']"
			[Register ("ReadLock")]
			public sbyte ReadLock {
				get {
					// ReadLock is another Java byte field, with the same -128 to 127 range as
					// BlockRange.
					return _members.InstanceFields.GetSByteValue ("ReadLock.B", this);
				}
				set {
					_members.InstanceFields.SetValue ("ReadLock.B", this, value);
				}
			}

			/// <summary>
			/// Returns the JNI class handle of Gen2$BlockPermaLock from this type's own table; the
			/// new modifier keeps it separate from the outer Gen2 class_ref.
			/// </summary>
			internal  new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returning this nested type's table makes base-class code look up fields and
				// methods on Gen2$BlockPermaLock rather than on TagOp's Java class.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				// The class handle reported here comes from the same table as class_ref, so both
				// always name Gen2$BlockPermaLock.
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Runtime entry for wrapping a Java BlockPermaLock that already exists; it passes the
			/// reference and the ownership rule straight to TagOp.
			/// </summary>
			protected BlockPermaLock (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Nested Java classes carry a '$' in their JNI name, so the key is
			/// com/garveza/Gen2$BlockPermaLock; a slash in its place would name a different class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$BlockPermaLock", typeof (BlockPermaLock));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockPermaLock']/constructor[@name='Gen2.BlockPermaLock' and count(parameter)=5 and parameter[1][@type='com.garveza.Gen2.MemBankE'] and parameter[2][@type='sbyte'] and parameter[3][@type='int'] and parameter[4][@type='sbyte'] and parameter[5][@type='byte[]']]"
			[Register (".ctor", "(Lcom/garveza/Gen2$MemBankE;BIB[B)V", "")]
			public unsafe BlockPermaLock (global::Com.Garveza.Gen2.MemBankE bank, sbyte readLock, int blockPtr, sbyte blockRange, byte[] mask) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// As in Gen2's constructor, a non-zero Handle means this object is being bound to
				// an existing Java instance and must not create another.
				if (Handle != IntPtr.Zero)
					return;

				// mask is converted to a Java byte[] before the try, so the finally block can copy
				// it back and free it; the argument buffer then holds only this raw handle.
				IntPtr native_mask = global::Android.Runtime.JNIEnv.NewArray (mask);
				try {
					// Five slots, one per parameter of (Lcom/garveza/Gen2$MemBankE;BIB[B)V, read
					// left to right as MemBankE, byte, int, byte, byte[] with a void result. Slot
					// i must hold the value for the i-th type in that signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [5];
					// A null bank is sent as a zero handle, which Java sees as null. The cast only
					// widens MemBankE to Java.Lang.Object so that its Handle can be read.
					__args [0] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
					// readLock and blockRange are both sbyte and both Java byte, so swapping their
					// slots would still pass every type check; only the slot order keeps them
					// apart.
					__args [1] = new JniArgumentValue (readLock);
					__args [2] = new JniArgumentValue (blockPtr);
					__args [3] = new JniArgumentValue (blockRange);
					__args [4] = new JniArgumentValue (native_mask);
					// The signature string must match the one in the Register attribute above,
					// since it selects which Java constructor runs.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/Gen2$MemBankE;BIB[B)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/Gen2$MemBankE;BIB[B)V", this, __args);
				} finally {
					// No Java array exists to copy or free when mask is null, so both steps are
					// skipped. Otherwise CopyArray writes the Java array back into the caller's
					// mask, so any change the Java constructor made to it becomes visible to the
					// caller.
					if (mask != null) {
					        global::Android.Runtime.JNIEnv.CopyArray (native_mask, mask);
					        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_mask);
					}
					// Only raw handles went into the argument buffer, so these calls keep the
					// managed wrappers and the array reachable until the Java calls have finished;
					// they cannot be finalized during them.
					GC.KeepAlive (bank);
					GC.KeepAlive (mask);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$BlockWrite", DoNotGenerateAcw=true)]
		public class BlockWrite : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']/field[@name='Bank']"
			[Register ("Bank")]
			public global::Com.Garveza.Gen2.MemBankE Bank {
				get {
					// Same field key and ownership handling as BlockPermaLock.Bank, but resolved
					// against Gen2$BlockWrite, whose Java field is a separate member even though
					// its name and type match.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.InstanceFields.GetObjectValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Temporary local reference for the store; the finally block frees it whether
					// or not SetValue succeeds.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this, new JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']/field[@name='Data']"
			[Register ("Data")]
			public global::System.Collections.Generic.IList<byte> Data {
				get {
					// Reads the Java byte[] field Data. The element type is part of the key
					// "Data.[B", so the key must change if the Java field's type does.
					return global::Android.Runtime.JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("Data.[B", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates a Java byte array local reference from the managed list for the
					// store; the finally block below frees it.
					IntPtr local_value = global::Android.Runtime.JavaArray<byte>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Data.[B", this, new global::Java.Interop.JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']/field[@name='WordCount']"
			[Register ("WordCount")]
			public sbyte WordCount {
				get {
					// WordCount is a Java byte, so counts above 127 need an unchecked cast and
					// arrive in Java as negative numbers; for example, 200 is stored as -56.
					return _members.InstanceFields.GetSByteValue ("WordCount.B", this);
				}
				set {
					_members.InstanceFields.SetValue ("WordCount.B", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']/field[@name='WordPtr']"
			[Register ("WordPtr")]
			public int WordPtr {
				get {
					// WordPtr is a Java int, so unlike WordCount it covers the full Int32 range.
					return _members.InstanceFields.GetInt32Value ("WordPtr.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("WordPtr.I", this, value);
				}
			}

			/// <summary>
			/// Class handle for Gen2$BlockWrite, taken from this type's table rather than TagOp's
			/// or Gen2's.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java BlockWrite, passing the reference and the ownership rule to
			/// TagOp unchanged.
			/// </summary>
			protected BlockWrite (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$BlockWrite, shared by all BlockWrite wrappers.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$BlockWrite", typeof (BlockWrite));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$BlockWrite']/constructor[@name='Gen2.BlockWrite' and count(parameter)=4 and parameter[1][@type='com.garveza.Gen2.MemBankE'] and parameter[2][@type='int'] and parameter[3][@type='sbyte'] and parameter[4][@type='byte[]']]"
			[Register (".ctor", "(Lcom/garveza/Gen2$MemBankE;IB[B)V", "")]
			public unsafe BlockWrite (global::Com.Garveza.Gen2.MemBankE bank, int wordPtr, sbyte wordCount, byte[] data) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means this object is being bound to a Java instance
				// that exists, so no new one is created.
				if (Handle != IntPtr.Zero)
					return;

				// data becomes a Java byte[] before the argument buffer is filled, since only its
				// raw handle can go into a JniArgumentValue.
				IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
				try {
					// Four slots for (Lcom/garveza/Gen2$MemBankE;IB[B)V: MemBankE, int wordPtr,
					// byte wordCount, byte[] data. The int and byte sit in a different order than
					// in BlockPermaLock's signature, so each buffer must follow its own signature.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					// A null bank becomes a zero handle; the cast to Java.Lang.Object is only
					// there to reach Handle.
					__args [0] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
					__args [1] = new JniArgumentValue (wordPtr);
					__args [2] = new JniArgumentValue (wordCount);
					__args [3] = new JniArgumentValue (native_data);
					// The signature here and in FinishCreateInstance must equal the Register
					// attribute's, or a different or missing Java constructor would be selected.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/Gen2$MemBankE;IB[B)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/Gen2$MemBankE;IB[B)V", this, __args);
				} finally {
					// Copy-back and deletion only happen when a Java array was made. CopyArray
					// overwrites data's elements with the Java array's contents after
					// construction.
					if (data != null) {
					        global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
					}
					// Keeps bank and data alive until after the Java calls, because the buffer
					// held only their handles.
					GC.KeepAlive (bank);
					GC.KeepAlive (data);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DivideRatioE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$DivideRatioE", DoNotGenerateAcw=true)]
		public sealed class DivideRatioE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DivideRatioE']/field[@name='DR64_3']"
			[Register ("DR64_3")]
			public static global::Com.Garveza.Gen2.DivideRatioE Dr643 {
				// Reads the static Java field DR64_3 on every access and wraps the result. Java
				// enum constants are single objects, so repeated reads refer to the same Java
				// instance.
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.DivideRatioE> (_members.StaticFields.GetObjectValue ("DR64_3.Lcom/garveza/Gen2$DivideRatioE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DivideRatioE']/field[@name='DR8']"
			[Register ("DR8")]
			public static global::Com.Garveza.Gen2.DivideRatioE Dr8 {
				get {
					// Static field DR8. The managed name Dr8 is only the C# spelling; ValueOf
					// still needs "DR8".
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.DivideRatioE> (_members.StaticFields.GetObjectValue ("DR8.Lcom/garveza/Gen2$DivideRatioE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$DivideRatioE, used for both the static field reads and the
			/// static method calls below.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum. Values
			/// come from the static properties, ValueOf and Values, or from the runtime wrapping a
			/// Java constant.
			/// </summary>
			internal DivideRatioE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$DivideRatioE. The StaticFields and StaticMethods
			/// lookups in this class both go through it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$DivideRatioE", typeof (DivideRatioE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DivideRatioE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$DivideRatioE;", "")]
			public static unsafe global::Com.Garveza.Gen2.DivideRatioE ValueOf (string name)
			{
				// The managed name is copied into a new Java string local reference before the
				// call, because JNI methods take Java strings, not .NET strings.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Calls the static Java valueOf(String). The name must match a Java constant
					// exactly: "DR8" finds one while "Dr8" does not, and an unmatched name makes
					// Java's valueOf throw IllegalArgumentException, which reaches the caller as a
					// managed exception.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$DivideRatioE;", __args);
					// Wraps the returned constant and takes ownership of its local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.DivideRatioE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java string is freed in finally, so it is released whether valueOf
					// returns or throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DivideRatioE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$DivideRatioE;", "")]
			public static unsafe global::Com.Garveza.Gen2.DivideRatioE[] Values ()
			{
				// Calls the static Java values(), which returns a new array of all constants in
				// declaration order. GetArray converts it to DivideRatioE[] and releases the Java
				// array's local reference.
				return (global::Com.Garveza.Gen2.DivideRatioE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$DivideRatioE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.DivideRatioE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DynamicQ']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$DynamicQ", DoNotGenerateAcw=true)]
		public class DynamicQ : global::Com.Garveza.Gen2.Q {

			/// <summary>
			/// Class handle for Gen2$DynamicQ, which differs from the one Q's class_ref returns.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Passes the existing reference up through Q's protected constructor of the same
			/// shape.
			/// </summary>
			protected DynamicQ (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$DynamicQ, used in place of Q's for lookups on
			/// DynamicQ objects.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$DynamicQ", typeof (DynamicQ));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$DynamicQ']/constructor[@name='Gen2.DynamicQ' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe DynamicQ () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// The base call above goes to Q's protected (IntPtr, JniHandleOwnership)
				// constructor, not to Q(), so Q's own Java creation never runs and only the code
				// below creates a Java object. A Handle that is already set means binding to an
				// existing object instead.
				if (Handle != IntPtr.Zero)
					return;

				// Creates a Gen2$DynamicQ with its no-argument constructor, or the Java class of a
				// managed subclass when GetType() is one.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// The peer takes the reference before FinishCreateInstance completes construction.
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$Gen2LockAction", DoNotGenerateAcw=true)]
		public class Gen2LockAction : global::Com.Garveza.TagLockAction {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='ACCESS_LOCK']"
			[Register ("ACCESS_LOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction AccessLock {
				get {
					// Twenty static properties follow, one for each pairing of ACCESS, EPC, KILL,
					// TID or USER with LOCK, PERMALOCK, PERMAUNLOCK or UNLOCK. Each reads its
					// static Java field on every access and wraps the Gen2LockAction found there.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("ACCESS_LOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='ACCESS_PERMALOCK']"
			[Register ("ACCESS_PERMALOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction AccessPermalock {
				get {
					// Gen2LockAction is an ordinary class, not one of the enums in this file, so
					// these values are whatever objects the Java static fields hold at the moment
					// they are read.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("ACCESS_PERMALOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='ACCESS_PERMAUNLOCK']"
			[Register ("ACCESS_PERMAUNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction AccessPermaunlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("ACCESS_PERMAUNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='ACCESS_UNLOCK']"
			[Register ("ACCESS_UNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction AccessUnlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("ACCESS_UNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='EPC_LOCK']"
			[Register ("EPC_LOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction EpcLock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("EPC_LOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='EPC_PERMALOCK']"
			[Register ("EPC_PERMALOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction EpcPermalock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("EPC_PERMALOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='EPC_PERMAUNLOCK']"
			[Register ("EPC_PERMAUNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction EpcPermaunlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("EPC_PERMAUNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='EPC_UNLOCK']"
			[Register ("EPC_UNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction EpcUnlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("EPC_UNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='KILL_LOCK']"
			[Register ("KILL_LOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction KillLock {
				get {
					// The managed property names differ from the Java field names only in casing
					// and underscores; the lookup keys keep the Java spelling, here KILL_LOCK.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("KILL_LOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='KILL_PERMALOCK']"
			[Register ("KILL_PERMALOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction KillPermalock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("KILL_PERMALOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='KILL_PERMAUNLOCK']"
			[Register ("KILL_PERMAUNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction KillPermaunlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("KILL_PERMAUNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='KILL_UNLOCK']"
			[Register ("KILL_UNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction KillUnlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("KILL_UNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='TID_LOCK']"
			[Register ("TID_LOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction TidLock {
				get {
					// No value is cached on the managed side, so each access to one of these
					// properties costs one JNI static field read.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("TID_LOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='TID_PERMALOCK']"
			[Register ("TID_PERMALOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction TidPermalock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("TID_PERMALOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='TID_PERMAUNLOCK']"
			[Register ("TID_PERMAUNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction TidPermaunlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("TID_PERMAUNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='TID_UNLOCK']"
			[Register ("TID_UNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction TidUnlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("TID_UNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='USER_LOCK']"
			[Register ("USER_LOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction UserLock {
				get {
					// Several of these values can be passed together to the params constructor
					// below, which sends them to Java as one array.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("USER_LOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='USER_PERMALOCK']"
			[Register ("USER_PERMALOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction UserPermalock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("USER_PERMALOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='USER_PERMAUNLOCK']"
			[Register ("USER_PERMAUNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction UserPermaunlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("USER_PERMAUNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/field[@name='USER_UNLOCK']"
			[Register ("USER_UNLOCK")]
			public static global::Com.Garveza.Gen2.Gen2LockAction UserUnlock {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.StaticFields.GetObjectValue ("USER_UNLOCK.Lcom/garveza/Gen2$Gen2LockAction;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$Gen2LockAction, taken from this type's table rather than
			/// TagLockAction's.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Gen2LockAction, such as one read from the static fields
			/// above.
			/// </summary>
			protected Gen2LockAction (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Gen2LockAction, serving both the static field
			/// reads and the constructors.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Gen2LockAction", typeof (Gen2LockAction));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/constructor[@name='Gen2.Gen2LockAction' and count(parameter)=1 and parameter[1][@type='com.garveza.Gen2.Gen2LockAction...']]"
			[Register (".ctor", "([Lcom/garveza/Gen2$Gen2LockAction;)V", "")]
			public unsafe Gen2LockAction (params global::Com.Garveza.Gen2.Gen2LockAction[] actions) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding to an existing Java object, so
				// creation is skipped.
				if (Handle != IntPtr.Zero)
					return;

				// params lets callers write new Gen2LockAction(Gen2LockAction.EpcLock,
				// Gen2LockAction.TidLock); the two values become one managed array, and here one
				// Java Gen2LockAction[] that is passed as the only argument.
				IntPtr native_actions = JNIEnv.NewArray (actions);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A single slot holds the array handle, matching
					// ([Lcom/garveza/Gen2$Gen2LockAction;)V, where "[L...;" denotes an array of
					// that object type.
					__args [0] = new JniArgumentValue (native_actions);
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("([Lcom/garveza/Gen2$Gen2LockAction;)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("([Lcom/garveza/Gen2$Gen2LockAction;)V", this, __args);
				} finally {
					// When actions is not null, CopyArray refreshes each element from the Java
					// array, so an element the Java constructor replaced is also replaced in the
					// caller's array; the array reference is then freed.
					if (actions != null) {
					        JNIEnv.CopyArray<global::Com.Garveza.Gen2.Gen2LockAction> (native_actions, actions);
					        JNIEnv.DeleteLocalRef (native_actions);
					}
					// Keeps the array, and with it the element wrappers whose handles went into
					// the Java array, reachable until construction is done.
					GC.KeepAlive (actions);
				}
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockAction']/constructor[@name='Gen2.Gen2LockAction' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='int']]"
			[Register (".ctor", "(II)V", "")]
			public unsafe Gen2LockAction (int mask, int action) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding to an existing object, so creation is
				// skipped.
				if (Handle != IntPtr.Zero)
					return;

				// Two int slots for (II)V, mask first and action second. Both are plain ints, so
				// swapping the arguments compiles without complaint; only their position tells
				// them apart.
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (mask);
				__args [1] = new JniArgumentValue (action);
				// Creates the Java object from the int pair. No references are created, so there
				// is nothing to free afterwards and no try/finally.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(II)V", this.GetType (), __args);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(II)V", this, __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$Gen2LockBits", DoNotGenerateAcw=true)]
		public class Gen2LockBits : global::Java.Lang.Object {
			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='ACCESS']"
			[Register ("ACCESS")]
			public const int Access = (int) 128;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='ACCESS_PERM']"
			[Register ("ACCESS_PERM")]
			public const int AccessPerm = (int) 64;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='EPC']"
			[Register ("EPC")]
			public const int Epc = (int) 32;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='EPC_PERM']"
			[Register ("EPC_PERM")]
			public const int EpcPerm = (int) 16;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='KILL']"
			[Register ("KILL")]
			public const int Kill = (int) 512;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='KILL_PERM']"
			[Register ("KILL_PERM")]
			public const int KillPerm = (int) 256;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='TID']"
			[Register ("TID")]
			public const int Tid = (int) 8;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='TID_PERM']"
			[Register ("TID_PERM")]
			public const int TidPerm = (int) 4;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='USER']"
			[Register ("USER")]
			public const int User = (int) 2;

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/field[@name='USER_PERM']"
			[Register ("USER_PERM")]
			public const int UserPerm = (int) 1;

			/// <summary>
			/// The ten constants above are distinct powers of two, from 1 for UserPerm up to 512
			/// for Kill, and each name without PERM is twice its PERM partner (Epc 32, EpcPerm 16).
			/// They combine with | without overlap: Epc | EpcPerm is 48, and all ten together give
			/// 1023. Being const, they are compiled into callers and never read from Java, so they
			/// stay in step with the Java fields only by hand. Below, the class handle for
			/// Gen2$Gen2LockBits.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Gen2LockBits; the public constructor below also chains here,
			/// with a zero handle.
			/// </summary>
			protected Gen2LockBits (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Gen2LockBits, used only by the constructor here;
			/// the constants need no lookups.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Gen2LockBits", typeof (Gen2LockBits));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2LockBits']/constructor[@name='Gen2.Gen2LockBits' and count(parameter)=1 and parameter[1][@type='com.garveza.Gen2']]"
			[Register (".ctor", "(Lcom/garveza/Gen2;)V", "")]
			public unsafe Gen2LockBits (global::Com.Garveza.Gen2 __self) : this (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// An inner class constructor takes its outer instance first, so the signature is
				// built from the declaring type, giving "(Lcom/garveza/Gen2;)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// The signature string is computed before this check, so it is built even when the
				// check returns; with a handle already set, no Java object is made.
				if (Handle != IntPtr.Zero)
					return;

				// No arrays or strings are created here, so the finally block only has to keep
				// __self alive.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// The outer Gen2 instance is the only argument; a null __self is sent as a
					// zero handle.
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					// Creation uses the computed __id rather than a literal, so the same value
					// reaches both StartCreateInstance and FinishCreateInstance.
					global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps __self reachable until the Java constructor has finished, since only
					// its raw handle was passed.
					GC.KeepAlive (__self);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2Password']"
		[Register ("com/garveza/Gen2$Gen2Password", DoNotGenerateAcw=true)]
		public class Gen2Password : global::Java.Lang.Object, global::Com.Garveza.IPassword {

			/// <summary>
			/// Delegates for calls from Java into managed code are cached in static fields and
			/// created on first request by the matching Get...Handler method. Holding them here
			/// keeps them from being collected while native code may still call through them.
			/// </summary>
			static Delegate cb_GetPassword;
			static Delegate cb_GetPasswordBytes;

			/// <summary>
			/// Class handle for Gen2$Gen2Password, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Gen2Password; n_GetPassword and n_GetPasswordBytes find such
			/// wrappers through GetObject.
			/// </summary>
			protected Gen2Password (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Gen2Password, used for both constructors and both
			/// Java method calls.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Gen2Password", typeof (Gen2Password));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2Password']/constructor[@name='Gen2.Gen2Password' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register (".ctor", "(I)V", "")]
			public unsafe Gen2Password (int value) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Selects the (I)V constructor, while the string overload below selects
				// (Ljava/lang/String;)V; so new Gen2Password(0) and new Gen2Password("0") reach
				// different Java constructors.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (value);
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(I)V", this.GetType (), __args);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			}

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2Password']/constructor[@name='Gen2.Gen2Password' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe Gen2Password (string value) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != IntPtr.Zero)
					return;

				// Converts value to a Java string local reference before the try, so the finally
				// block can free it after construction.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_value);
					// Creation uses the string signature in both steps, with the same argument
					// buffer.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/String;)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/String;)V", this, __args);
				} finally {
					// Freed whether construction succeeds or throws; if the Java object keeps the
					// string, it holds its own reference to it.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// Named by the third Register argument on Password's getter. The runtime calls it
			/// while registering native methods for a managed subclass, and the null check means
			/// one delegate is built and then reused.
			/// </summary>
			static Delegate GetGetPasswordHandler ()
			{
				if (cb_GetPassword == null)
					cb_GetPassword = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_GetPassword));
				return cb_GetPassword;
			}

			/// <summary>
			/// Called from Java when GetPassword runs on an object whose managed peer overrides
			/// Password. GetObject finds the peer for the borrowed native__this (DoNotTransfer, so
			/// the caller's reference is not freed here), and the managed property supplies the int
			/// returned to Java.
			/// </summary>
			static int n_GetPassword (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2Password> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Password;
			}

			/// <summary>
			/// Virtual so a managed subclass can override it. Java reaches such an override through
			/// n_GetPassword, while .NET callers reach the Java method through the getter below.
			/// </summary>
			public virtual unsafe int Password {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2Password']/method[@name='GetPassword' and count(parameter)=0]"
				[Register ("GetPassword", "()I", "GetGetPasswordHandler")]
				get {
					// The lookup key is the Java method name and signature. The Java method is
					// named GetPassword with a capital G, and the key must spell it that way.
					const string __id = "GetPassword.()I";

					// Invokes GetPassword with no arguments and returns its int result.
					return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
				}
			}

			/// <summary>
			/// Same lazy, cached creation as GetGetPasswordHandler, here for the byte[] method.
			/// </summary>
			static Delegate GetGetPasswordBytesHandler ()
			{
				if (cb_GetPasswordBytes == null)
					cb_GetPasswordBytes = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetPasswordBytes));
				return cb_GetPasswordBytes;
			}

			/// <summary>
			/// Java-side entry for GetPasswordBytes: it takes the managed override's byte[] and
			/// returns a new Java array local reference as the result of the Java call.
			/// </summary>
			static IntPtr n_GetPasswordBytes (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2Password> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.GetPasswordBytes ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2Password']/method[@name='GetPasswordBytes' and count(parameter)=0]"
			[Register ("GetPasswordBytes", "()[B", "GetGetPasswordBytesHandler")]
			public virtual unsafe byte[] GetPasswordBytes ()
			{
				// Key "GetPasswordBytes.()[B": no parameters and a Java byte[] result.
				const string __id = "GetPasswordBytes.()[B";

				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// GetArray with typeof(byte) turns the Java array into a managed byte[] and
				// releases the returned local reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']"
		[Register ("com/garveza/Gen2$Gen2TagFilter", DoNotGenerateAcw=true)]
		public class Gen2TagFilter : global::Java.Lang.Object, global::Com.Garveza.ITagFilter {

			/// <summary>
			/// Six cached callback delegates, one per overridable Java method below, each built
			/// lazily by its Get...Handler method.
			/// </summary>
			static Delegate cb_GetAttribe;
			static Delegate cb_FilterData;
			static Delegate cb_Filteraddress;
			static Delegate cb_Filterlength;
			static Delegate cb_Invert;
			static Delegate cb_SetInvert_Z;

			/// <summary>
			/// Class handle for Gen2$Gen2TagFilter, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Gen2TagFilter; the n_ callbacks find such wrappers through
			/// GetObject.
			/// </summary>
			protected Gen2TagFilter (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Gen2TagFilter, shared by the constructor, the five
			/// Java methods and their callbacks.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Gen2TagFilter", typeof (Gen2TagFilter));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/constructor[@name='Gen2.Gen2TagFilter' and count(parameter)=4 and parameter[1][@type='com.garveza.Gen2.MemBankE'] and parameter[2][@type='int'] and parameter[3][@type='byte[]'] and parameter[4][@type='int']]"
			[Register (".ctor", "(Lcom/garveza/Gen2$MemBankE;I[BI)V", "")]
			public unsafe Gen2TagFilter (global::Com.Garveza.Gen2.MemBankE mbe, int filteraddress, byte[] filterdata, int bitdatalength) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// filterdata becomes a Java byte[] ahead of the buffer, so its handle can fill the
				// third slot and the finally block can copy it back and free it.
				IntPtr native_filterdata = global::Android.Runtime.JNIEnv.NewArray (filterdata);
				try {
					// Four slots for (Lcom/garveza/Gen2$MemBankE;I[BI)V: MemBankE, int
					// filteraddress, byte[] filterdata, int bitdatalength. The array sits between
					// the two ints, and each int slot accepts the other's value without complaint,
					// so the positions must be kept.
					JniArgumentValue* __args = stackalloc JniArgumentValue [4];
					// A null mbe becomes a zero handle.
					__args [0] = new JniArgumentValue ((mbe == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mbe).Handle);
					__args [1] = new JniArgumentValue (filteraddress);
					__args [2] = new JniArgumentValue (native_filterdata);
					__args [3] = new JniArgumentValue (bitdatalength);
					// Start and finish use the same signature string so they address the same Java
					// constructor.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/Gen2$MemBankE;I[BI)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/Gen2$MemBankE;I[BI)V", this, __args);
				} finally {
					// When filterdata is not null, CopyArray writes the Java array's final
					// contents into the caller's array before the local reference is freed; for
					// null there is nothing to copy or free.
					if (filterdata != null) {
					        global::Android.Runtime.JNIEnv.CopyArray (native_filterdata, filterdata);
					        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_filterdata);
					}
					// Keeps mbe and filterdata alive through both creation steps.
					GC.KeepAlive (mbe);
					GC.KeepAlive (filterdata);
				}
			}

			/// <summary>
			/// Built once and cached; the method's name matches the third Register argument on
			/// Attribe's getter.
			/// </summary>
			static Delegate GetGetAttribeHandler ()
			{
				if (cb_GetAttribe == null)
					cb_GetAttribe = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_GetAttribe));
				return cb_GetAttribe;
			}

			/// <summary>
			/// Java-side entry for GetAttribe: it finds the peer for native__this without taking
			/// ownership and hands back the managed property's value.
			/// </summary>
			static IntPtr n_GetAttribe (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				// ToLocalJniHandle returns a new local reference to the Java object behind the
				// managed value, which is what a JNI method returning an object must produce.
				return JNIEnv.ToLocalJniHandle (__this.Attribe);
			}

			/// <summary>
			/// Typed as plain Java.Lang.Object, so callers must convert the result to a more
			/// specific type themselves.
			/// </summary>
			public virtual unsafe global::Java.Lang.Object Attribe {
				// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='GetAttribe' and count(parameter)=0]"
				[Register ("GetAttribe", "()Ljava/lang/Object;", "GetGetAttribeHandler")]
				get {
					// Key for the Java method GetAttribe, which takes nothing and returns
					// java.lang.Object.
					const string __id = "GetAttribe.()Ljava/lang/Object;";
					
					var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
					// Wraps the returned object and takes ownership of its local reference.
					return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Lazily built delegate for FilterData callbacks, created once and then reused.
			/// </summary>
			static Delegate GetFilterDataHandler ()
			{
				if (cb_FilterData == null)
					cb_FilterData = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_L (n_FilterData));
				return cb_FilterData;
			}

			/// <summary>
			/// Java-side entry for FilterData: the managed result is turned into a new Java byte
			/// array local reference for the Java caller.
			/// </summary>
			static IntPtr n_FilterData (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return JNIEnv.NewArray (__this.FilterData ());
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='FilterData' and count(parameter)=0]"
			[Register ("FilterData", "()[B", "GetFilterDataHandler")]
			public virtual unsafe byte[] FilterData ()
			{
				// Key "FilterData.()[B": no arguments and a byte[] result.
				const string __id = "FilterData.()[B";
				
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
				// Converts the Java byte[] into a managed array and releases its local reference,
				// so each call produces its own managed array.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			}

			/// <summary>
			/// Lazily built delegate for Filteraddress callbacks.
			/// </summary>
			static Delegate GetFilteraddressHandler ()
			{
				if (cb_Filteraddress == null)
					cb_Filteraddress = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_Filteraddress));
				return cb_Filteraddress;
			}

			/// <summary>
			/// Java-side entry for Filteraddress: the int from the managed method is returned
			/// unchanged.
			/// </summary>
			static int n_Filteraddress (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Filteraddress ();
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='Filteraddress' and count(parameter)=0]"
			[Register ("Filteraddress", "()I", "GetFilteraddressHandler")]
			public virtual unsafe int Filteraddress ()
			{
				// Key "Filteraddress.()I"; the lower-case a of the Java name is part of the
				// lookup.
				const string __id = "Filteraddress.()I";
				
				// Invokes the Java method and returns its int.
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}

			/// <summary>
			/// Lazily built delegate for Filterlength callbacks.
			/// </summary>
			static Delegate GetFilterlengthHandler ()
			{
				if (cb_Filterlength == null)
					cb_Filterlength = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_I (n_Filterlength));
				return cb_Filterlength;
			}

			/// <summary>
			/// Java-side entry for Filterlength, returning the managed method's int to Java.
			/// </summary>
			static int n_Filterlength (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Filterlength ();
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='Filterlength' and count(parameter)=0]"
			[Register ("Filterlength", "()I", "GetFilterlengthHandler")]
			public virtual unsafe int Filterlength ()
			{
				// Key "Filterlength.()I", spelled as the Java method is, with a lower-case l.
				const string __id = "Filterlength.()I";
				
				return _members.InstanceMethods.InvokeVirtualInt32Method (__id, this, null);
			}

			/// <summary>
			/// Lazily built delegate for Invert callbacks; the marshaler type ends in Z because the
			/// result is a Java boolean.
			/// </summary>
			static Delegate GetInvertHandler ()
			{
				if (cb_Invert == null)
					cb_Invert = JNINativeWrapper.CreateDelegate (new _JniMarshal_PP_Z (n_Invert));
				return cb_Invert;
			}

			/// <summary>
			/// Java-side entry for Invert, returning the managed bool as a Java boolean.
			/// </summary>
			static bool n_Invert (IntPtr jnienv, IntPtr native__this)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				return __this.Invert ();
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='Invert' and count(parameter)=0]"
			[Register ("Invert", "()Z", "GetInvertHandler")]
			public virtual unsafe bool Invert ()
			{
				// Key "Invert.()Z": no arguments and a boolean result.
				const string __id = "Invert.()Z";
				
				return _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
			}

			/// <summary>
			/// Lazily built delegate for SetInvert; _JniMarshal_PPZ_V marks one boolean argument
			/// and a void result.
			/// </summary>
			static Delegate GetSetInvert_ZHandler ()
			{
				if (cb_SetInvert_Z == null)
					cb_SetInvert_Z = JNINativeWrapper.CreateDelegate (new _JniMarshal_PPZ_V (n_SetInvert_Z));
				return cb_SetInvert_Z;
			}

			/// <summary>
			/// Java-side entry for SetInvert: it finds the peer and forwards isinvert to the
			/// managed method.
			/// </summary>
			static void n_SetInvert_Z (IntPtr jnienv, IntPtr native__this, bool isinvert)
			{
				var __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2TagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				__this.SetInvert (isinvert);
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Gen2TagFilter']/method[@name='SetInvert' and count(parameter)=1 and parameter[1][@type='boolean']]"
			[Register ("SetInvert", "(Z)V", "GetSetInvert_ZHandler")]
			public virtual unsafe void SetInvert (bool isinvert)
			{
				// Key "SetInvert.(Z)V": one boolean argument and no result.
				const string __id = "SetInvert.(Z)V";
				
				// One slot for the boolean argument.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (isinvert);
				// Invert and SetInvert are separate Java methods with no managed state between
				// them, so SetInvert(true) followed by Invert() makes two Java calls, and the
				// second reports whatever the Java object holds at that moment.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Kill']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$Kill", DoNotGenerateAcw=true)]
		public class Kill : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Kill']/field[@name='KillPassword']"
			[Register ("KillPassword")]
			public int KillPassword {
				get {
					// Reads and writes the Java int field KillPassword through the key
					// "KillPassword.I". The constructor's killPassword is passed to Java
					// separately, so how it relates to this field is settled on the Java side.
					return _members.InstanceFields.GetInt32Value ("KillPassword.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("KillPassword.I", this, value);
				}
			}

			/// <summary>
			/// Class handle for Gen2$Kill, taken from this type's table rather than TagOp's.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Kill, passing the reference to TagOp.
			/// </summary>
			protected Kill (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Kill.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Kill", typeof (Kill));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Kill']/constructor[@name='Gen2.Kill' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register (".ctor", "(I)V", "")]
			public unsafe Kill (int killPassword) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// (I)V: the single slot carries killPassword as a Java int.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (killPassword);
				// No references are created for a plain int, so no try/finally is needed around
				// creation.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(I)V", this.GetType (), __args);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Lock']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$Lock", DoNotGenerateAcw=true)]
		public class Lock : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Lock']/field[@name='AccessPassword']"
			[Register ("AccessPassword")]
			public int AccessPassword {
				get {
					// Java int field AccessPassword, read and written directly by value.
					return _members.InstanceFields.GetInt32Value ("AccessPassword.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("AccessPassword.I", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Lock']/field[@name='Action']"
			[Register ("Action")]
			public global::Com.Garveza.Gen2.Gen2LockAction Action {
				get {
					// Reads the Java field Action and wraps the Gen2LockAction it holds, taking
					// ownership of the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.Gen2LockAction> (_members.InstanceFields.GetObjectValue ("Action.Lcom/garveza/Gen2$Gen2LockAction;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// The store needs a local reference to the new value, which is deleted in the
					// finally block below.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Action.Lcom/garveza/Gen2$Gen2LockAction;", this, new JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Class handle for Gen2$Lock, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Lock, passing the reference to TagOp.
			/// </summary>
			protected Lock (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Lock, used by both fields and the constructor.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Lock", typeof (Lock));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Lock']/constructor[@name='Gen2.Lock' and count(parameter)=2 and parameter[1][@type='int'] and parameter[2][@type='com.garveza.Gen2.Gen2LockAction']]"
			[Register (".ctor", "(ILcom/garveza/Gen2$Gen2LockAction;)V", "")]
			public unsafe Lock (int accessPassword, global::Com.Garveza.Gen2.Gen2LockAction action) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// The try exists only so that action is kept alive in finally; no temporary
				// references are made here.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Slot order follows (ILcom/garveza/Gen2$Gen2LockAction;)V: the int
					// accessPassword first, then the action object.
					__args [0] = new JniArgumentValue (accessPassword);
					// A null action is sent as a zero handle.
					__args [1] = new JniArgumentValue ((action == null) ? IntPtr.Zero : action.Handle);
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(ILcom/garveza/Gen2$Gen2LockAction;)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(ILcom/garveza/Gen2$Gen2LockAction;)V", this, __args);
				} finally {
					// Keeps action reachable until construction is done, since only its handle was
					// passed.
					GC.KeepAlive (action);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$MemBankE", DoNotGenerateAcw=true)]
		public sealed class MemBankE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/field[@name='EPC']"
			[Register ("EPC")]
			public static global::Com.Garveza.Gen2.MemBankE Epc {
				get {
					// EPC, RESERVED, TID and USER are the four constants exposed here; each
					// property reads its static Java field on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.StaticFields.GetObjectValue ("EPC.Lcom/garveza/Gen2$MemBankE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/field[@name='RESERVED']"
			[Register ("RESERVED")]
			public static global::Com.Garveza.Gen2.MemBankE Reserved {
				get {
					// RESERVED; ValueOf needs the Java spelling "RESERVED", not the managed name
					// Reserved.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.StaticFields.GetObjectValue ("RESERVED.Lcom/garveza/Gen2$MemBankE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/field[@name='TID']"
			[Register ("TID")]
			public static global::Com.Garveza.Gen2.MemBankE Tid {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.StaticFields.GetObjectValue ("TID.Lcom/garveza/Gen2$MemBankE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/field[@name='USER']"
			[Register ("USER")]
			public static global::Com.Garveza.Gen2.MemBankE User {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.StaticFields.GetObjectValue ("USER.Lcom/garveza/Gen2$MemBankE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$MemBankE, the enum type taken by the Bank fields and by the
			/// first argument of Gen2TagFilter's constructor.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum directly.
			/// </summary>
			internal MemBankE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$MemBankE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$MemBankE", typeof (MemBankE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$MemBankE;", "")]
			public static unsafe global::Com.Garveza.Gen2.MemBankE ValueOf (string name)
			{
				// The name becomes a Java string local reference before the call, and the finally
				// block frees it.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Static valueOf(String): "TID" yields the TID constant, while a name that
					// matches no constant makes Java throw IllegalArgumentException, which reaches
					// the caller as a managed exception.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$MemBankE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					// The Java string is freed whether valueOf returns or throws.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$MemBankE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$MemBankE;", "")]
			public static unsafe global::Com.Garveza.Gen2.MemBankE[] Values ()
			{
				// values() returns a new Java array of the constants in declaration order,
				// converted here to MemBankE[] with its local reference released.
				return (global::Com.Garveza.Gen2.MemBankE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$MemBankE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.MemBankE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Q']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$Q", DoNotGenerateAcw=true)]
		public abstract class Q : global::Java.Lang.Object {
			/// <summary>
			/// Class handle for Gen2$Q, taken from Q's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// DynamicQ and StaticQ call this constructor from theirs, so Q's Java creation below
			/// is bypassed for them.
			/// </summary>
			protected Q (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$Q; QInvoker builds its own table for the same Java
			/// class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Q", typeof (Q));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$Q']/constructor[@name='Gen2.Q' and count(parameter)=0]"
			[Register (".ctor", "()V", "")]
			public unsafe Q () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Q is abstract, so this runs only inside a subclass's construction; GetType() is
				// then that subclass, and it decides which Java class is instantiated.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

		}

		/// <summary>
		/// Registered under the same Java name as Q but concrete, so the runtime has a type it can
		/// instantiate when it must wrap a Java Gen2$Q object whose exact class has no managed
		/// wrapper of its own.
		/// </summary>
		[global::Android.Runtime.Register ("com/garveza/Gen2$Q", DoNotGenerateAcw=true)]
		internal class QInvoker : Q {

			/// <summary>
			/// Only wraps Java objects that exist; QInvoker has no constructor that creates one.
			/// </summary>
			public QInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Returns QInvoker's own table, not Q's.
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				// Reports QInvoker as the managed type. QInvoker gives no ThresholdClass override,
				// so it uses the one inherited from Q.
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// A second table for com/garveza/Gen2$Q, tied to typeof(QInvoker).
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$Q", typeof (QInvoker));
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$ReadData']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$ReadData", DoNotGenerateAcw=true)]
		public class ReadData : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$ReadData']/field[@name='Bank']"
			[Register ("Bank")]
			public global::Com.Garveza.Gen2.MemBankE Bank {
				get {
					// Java field Bank of type Gen2$MemBankE, wrapped with ownership of the
					// returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.InstanceFields.GetObjectValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Local reference for the store, deleted in the finally block below even if
					// SetValue throws.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this, new JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$ReadData']/field[@name='Len']"
			[Register ("Len")]
			public int Len {
				get {
					// Len is a Java int field, although the constructor's length argument is a
					// Java byte.
					return _members.InstanceFields.GetInt32Value ("Len.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("Len.I", this, value);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$ReadData']/field[@name='WordAddress']"
			[Register ("WordAddress")]
			public int WordAddress {
				get {
					// WordAddress is a Java int field, read and written by value.
					return _members.InstanceFields.GetInt32Value ("WordAddress.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("WordAddress.I", this, value);
				}
			}

			/// <summary>
			/// Class handle for Gen2$ReadData, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java ReadData, passing the reference to TagOp.
			/// </summary>
			protected ReadData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$ReadData.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$ReadData", typeof (ReadData));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$ReadData']/constructor[@name='Gen2.ReadData' and count(parameter)=3 and parameter[1][@type='com.garveza.Gen2.MemBankE'] and parameter[2][@type='int'] and parameter[3][@type='sbyte']]"
			[Register (".ctor", "(Lcom/garveza/Gen2$MemBankE;IB)V", "")]
			public unsafe ReadData (global::Com.Garveza.Gen2.MemBankE bank, int wordAddress, sbyte length) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// Only bank needs protecting here, so the finally block just keeps it alive.
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					// Slot 0 holds bank, or a zero handle when bank is null.
					__args [0] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
					__args [1] = new JniArgumentValue (wordAddress);
					// length is sbyte, a Java byte, so values stop at 127; unchecked((sbyte)200)
					// arrives in Java as -56.
					__args [2] = new JniArgumentValue (length);
					// Signature (Lcom/garveza/Gen2$MemBankE;IB)V: MemBankE, int, byte, matching
					// the three slots in order.
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/Gen2$MemBankE;IB)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/Gen2$MemBankE;IB)V", this, __args);
				} finally {
					// Keeps bank reachable through both creation steps.
					GC.KeepAlive (bank);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$SessionE", DoNotGenerateAcw=true)]
		public sealed class SessionE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/field[@name='Session0']"
			[Register ("Session0")]
			public static global::Com.Garveza.Gen2.SessionE Session0 {
				get {
					// Session0 to Session3 are the four constants here; each getter reads its
					// static Java field on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.SessionE> (_members.StaticFields.GetObjectValue ("Session0.Lcom/garveza/Gen2$SessionE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/field[@name='Session1']"
			[Register ("Session1")]
			public static global::Com.Garveza.Gen2.SessionE Session1 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.SessionE> (_members.StaticFields.GetObjectValue ("Session1.Lcom/garveza/Gen2$SessionE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/field[@name='Session2']"
			[Register ("Session2")]
			public static global::Com.Garveza.Gen2.SessionE Session2 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.SessionE> (_members.StaticFields.GetObjectValue ("Session2.Lcom/garveza/Gen2$SessionE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/field[@name='Session3']"
			[Register ("Session3")]
			public static global::Com.Garveza.Gen2.SessionE Session3 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.SessionE> (_members.StaticFields.GetObjectValue ("Session3.Lcom/garveza/Gen2$SessionE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$SessionE, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum.
			/// </summary>
			internal SessionE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$SessionE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$SessionE", typeof (SessionE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$SessionE;", "")]
			public static unsafe global::Com.Garveza.Gen2.SessionE ValueOf (string name)
			{
				// Java string local reference for the name, freed in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// valueOf needs the Java spelling, which here matches the managed one, for
					// example "Session2"; an unknown name makes Java throw
					// IllegalArgumentException.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$SessionE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.SessionE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$SessionE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$SessionE;", "")]
			public static unsafe global::Com.Garveza.Gen2.SessionE[] Values ()
			{
				// All four constants in declaration order, as a managed array; the Java array's
				// local reference is released.
				return (global::Com.Garveza.Gen2.SessionE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$SessionE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.SessionE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$StaticQ']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$StaticQ", DoNotGenerateAcw=true)]
		public class StaticQ : global::Com.Garveza.Gen2.Q {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$StaticQ']/field[@name='initialQ']"
			[Register ("initialQ")]
			public int InitialQ {
				get {
					// The Java field is spelled initialQ with a lower-case i, and the key must use
					// that spelling even though the property is InitialQ.
					return _members.InstanceFields.GetInt32Value ("initialQ.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("initialQ.I", this, value);
				}
			}

			/// <summary>
			/// Class handle for Gen2$StaticQ, distinct from Q's.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Passes the reference to Q's protected constructor.
			/// </summary>
			protected StaticQ (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$StaticQ.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$StaticQ", typeof (StaticQ));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$StaticQ']/constructor[@name='Gen2.StaticQ' and count(parameter)=1 and parameter[1][@type='int']]"
			[Register (".ctor", "(I)V", "")]
			public unsafe StaticQ (int initialQ) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// As in DynamicQ, the base call reached Q's protected constructor, so only this
				// constructor creates a Java object; a Handle already set means binding only.
				if (Handle != IntPtr.Zero)
					return;

				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// (I)V: one int slot for initialQ.
				__args [0] = new JniArgumentValue (initialQ);
				// Creates a Gen2$StaticQ, or a managed subclass's Java class, with the int
				// argument.
				global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(I)V", this.GetType (), __args);
				SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(I)V", this, __args);
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$TagEncodingE", DoNotGenerateAcw=true)]
		public sealed class TagEncodingE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/field[@name='FM0']"
			[Register ("FM0")]
			public static global::Com.Garveza.Gen2.TagEncodingE Fm0 {
				get {
					// FM0, M2, M4 and M8 are the four constants here, each read from its static
					// Java field on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TagEncodingE> (_members.StaticFields.GetObjectValue ("FM0.Lcom/garveza/Gen2$TagEncodingE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/field[@name='M2']"
			[Register ("M2")]
			public static global::Com.Garveza.Gen2.TagEncodingE M2 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TagEncodingE> (_members.StaticFields.GetObjectValue ("M2.Lcom/garveza/Gen2$TagEncodingE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/field[@name='M4']"
			[Register ("M4")]
			public static global::Com.Garveza.Gen2.TagEncodingE M4 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TagEncodingE> (_members.StaticFields.GetObjectValue ("M4.Lcom/garveza/Gen2$TagEncodingE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/field[@name='M8']"
			[Register ("M8")]
			public static global::Com.Garveza.Gen2.TagEncodingE M8 {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TagEncodingE> (_members.StaticFields.GetObjectValue ("M8.Lcom/garveza/Gen2$TagEncodingE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$TagEncodingE, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum.
			/// </summary>
			internal TagEncodingE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$TagEncodingE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$TagEncodingE", typeof (TagEncodingE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$TagEncodingE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TagEncodingE ValueOf (string name)
			{
				// Java string for the name, freed in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// valueOf takes the Java spelling: "FM0" matches, while "Fm0", the managed
					// property name, does not and makes Java throw IllegalArgumentException.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$TagEncodingE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TagEncodingE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TagEncodingE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$TagEncodingE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TagEncodingE[] Values ()
			{
				// values() as a managed TagEncodingE[], in declaration order, with the Java
				// array's local reference released.
				return (global::Com.Garveza.Gen2.TagEncodingE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$TagEncodingE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.TagEncodingE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$TargetE", DoNotGenerateAcw=true)]
		public sealed class TargetE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/field[@name='A']"
			[Register ("A")]
			public static global::Com.Garveza.Gen2.TargetE A {
				get {
					// A, AB, B and BA are the four constants; each getter reads its static Java
					// field on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TargetE> (_members.StaticFields.GetObjectValue ("A.Lcom/garveza/Gen2$TargetE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/field[@name='AB']"
			[Register ("AB")]
			public static global::Com.Garveza.Gen2.TargetE Ab {
				get {
					// AB is exposed as Ab; ValueOf still needs "AB".
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TargetE> (_members.StaticFields.GetObjectValue ("AB.Lcom/garveza/Gen2$TargetE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/field[@name='B']"
			[Register ("B")]
			public static global::Com.Garveza.Gen2.TargetE B {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TargetE> (_members.StaticFields.GetObjectValue ("B.Lcom/garveza/Gen2$TargetE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/field[@name='BA']"
			[Register ("BA")]
			public static global::Com.Garveza.Gen2.TargetE Ba {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TargetE> (_members.StaticFields.GetObjectValue ("BA.Lcom/garveza/Gen2$TargetE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$TargetE, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum.
			/// </summary>
			internal TargetE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$TargetE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$TargetE", typeof (TargetE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$TargetE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TargetE ValueOf (string name)
			{
				// Java string for the name, freed in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Matching is exact and case-sensitive: "BA" finds a constant and "Ba" does
					// not.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$TargetE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TargetE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TargetE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$TargetE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TargetE[] Values ()
			{
				// values() converted to TargetE[], with the local reference released.
				return (global::Com.Garveza.Gen2.TargetE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$TargetE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.TargetE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$TariE", DoNotGenerateAcw=true)]
		public sealed class TariE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']/field[@name='TARI_12_5US']"
			[Register ("TARI_12_5US")]
			public static global::Com.Garveza.Gen2.TariE Tari125us {
				get {
					// Three constants here; the managed names drop the underscores of the Java
					// names, so TARI_12_5US becomes Tari125us.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TariE> (_members.StaticFields.GetObjectValue ("TARI_12_5US.Lcom/garveza/Gen2$TariE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']/field[@name='TARI_25US']"
			[Register ("TARI_25US")]
			public static global::Com.Garveza.Gen2.TariE Tari25us {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TariE> (_members.StaticFields.GetObjectValue ("TARI_25US.Lcom/garveza/Gen2$TariE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']/field[@name='TARI_6_25US']"
			[Register ("TARI_6_25US")]
			public static global::Com.Garveza.Gen2.TariE Tari625us {
				get {
					// TARI_6_25US; the Java name is the one ValueOf expects.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TariE> (_members.StaticFields.GetObjectValue ("TARI_6_25US.Lcom/garveza/Gen2$TariE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$TariE, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum.
			/// </summary>
			internal TariE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$TariE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$TariE", typeof (TariE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$TariE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TariE ValueOf (string name)
			{
				// Java string for the name, freed in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// ValueOf("TARI_25US") finds a constant, while the managed spelling "Tari25us"
					// makes Java throw IllegalArgumentException.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$TariE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.TariE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$TariE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$TariE;", "")]
			public static unsafe global::Com.Garveza.Gen2.TariE[] Values ()
			{
				// values() as TariE[], in declaration order, with the local reference released.
				return (global::Com.Garveza.Gen2.TariE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$TariE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.TariE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteData']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$WriteData", DoNotGenerateAcw=true)]
		public class WriteData : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteData']/field[@name='Bank']"
			[Register ("Bank")]
			public global::Com.Garveza.Gen2.MemBankE Bank {
				get {
					// Java field Bank of type Gen2$MemBankE, wrapped with ownership of the
					// returned local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.MemBankE> (_members.InstanceFields.GetObjectValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Local reference for the store, deleted in finally.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Bank.Lcom/garveza/Gen2$MemBankE;", this, new JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteData']/field[@name='Data']"
			[Register ("Data")]
			public global::System.Collections.Generic.IList<short> Data {
				get {
					// "Data.[S" names a Java short[] field, so elements are 16-bit signed values
					// from -32768 to 32767; a word 0xFFFF reads back as -1.
					return global::Android.Runtime.JavaArray<short>.FromJniHandle (_members.InstanceFields.GetObjectValue ("Data.[S", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Builds a Java short array from the list for the store; the finally block
					// below frees it.
					IntPtr local_value = global::Android.Runtime.JavaArray<short>.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Data.[S", this, new global::Java.Interop.JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteData']/field[@name='WordAddress']"
			[Register ("WordAddress")]
			public int WordAddress {
				get {
					// WordAddress is a Java int field, read and written by value.
					return _members.InstanceFields.GetInt32Value ("WordAddress.I", this);
				}
				set {
					_members.InstanceFields.SetValue ("WordAddress.I", this, value);
				}
			}

			/// <summary>
			/// Class handle for Gen2$WriteData, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java WriteData, passing the reference to TagOp.
			/// </summary>
			protected WriteData (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$WriteData.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$WriteData", typeof (WriteData));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteData']/constructor[@name='Gen2.WriteData' and count(parameter)=3 and parameter[1][@type='com.garveza.Gen2.MemBankE'] and parameter[2][@type='int'] and parameter[3][@type='short[]']]"
			[Register (".ctor", "(Lcom/garveza/Gen2$MemBankE;I[S)V", "")]
			public unsafe WriteData (global::Com.Garveza.Gen2.MemBankE bank, int wordAddress, short[] data) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				// data becomes a Java short[] before the buffer is filled; the finally block
				// copies it back and frees it.
				IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
				try {
					// Three slots for (Lcom/garveza/Gen2$MemBankE;I[S)V: MemBankE, int
					// wordAddress, short[] data.
					JniArgumentValue* __args = stackalloc JniArgumentValue [3];
					// A null bank becomes a zero handle.
					__args [0] = new JniArgumentValue ((bank == null) ? IntPtr.Zero : ((global::Java.Lang.Object) bank).Handle);
					__args [1] = new JniArgumentValue (wordAddress);
					__args [2] = new JniArgumentValue (native_data);
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/Gen2$MemBankE;I[S)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/Gen2$MemBankE;I[S)V", this, __args);
				} finally {
					// CopyArray runs only for a non-null data array and writes the Java array's
					// contents back into it before the reference is freed.
					if (data != null) {
					        global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
					        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
					}
					// Keeps bank and data alive through both creation steps.
					GC.KeepAlive (bank);
					GC.KeepAlive (data);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteModeE']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$WriteModeE", DoNotGenerateAcw=true)]
		public sealed class WriteModeE : global::Java.Lang.Enum {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteModeE']/field[@name='BLOCK_ONLY']"
			[Register ("BLOCK_ONLY")]
			public static global::Com.Garveza.Gen2.WriteModeE BlockOnly {
				get {
					// BLOCK_ONLY and WORD_ONLY are the two constants, each read from its static
					// Java field on every access.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.WriteModeE> (_members.StaticFields.GetObjectValue ("BLOCK_ONLY.Lcom/garveza/Gen2$WriteModeE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteModeE']/field[@name='WORD_ONLY']"
			[Register ("WORD_ONLY")]
			public static global::Com.Garveza.Gen2.WriteModeE WordOnly {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.WriteModeE> (_members.StaticFields.GetObjectValue ("WORD_ONLY.Lcom/garveza/Gen2$WriteModeE;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Class handle for Gen2$WriteModeE, taken from this type's own table.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// internal, so code outside this assembly cannot construct the sealed enum.
			/// </summary>
			internal WriteModeE (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$WriteModeE.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$WriteModeE", typeof (WriteModeE));

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteModeE']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/garveza/Gen2$WriteModeE;", "")]
			public static unsafe global::Com.Garveza.Gen2.WriteModeE ValueOf (string name)
			{
				// Java string for the name, freed in finally.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Expects "BLOCK_ONLY" or "WORD_ONLY"; the managed names BlockOnly and
					// WordOnly make Java throw IllegalArgumentException.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/garveza/Gen2$WriteModeE;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.Gen2.WriteModeE> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteModeE']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/garveza/Gen2$WriteModeE;", "")]
			public static unsafe global::Com.Garveza.Gen2.WriteModeE[] Values ()
			{
				// values() converted to WriteModeE[], keeping declaration order.
				return (global::Com.Garveza.Gen2.WriteModeE[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/garveza/Gen2$WriteModeE;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Garveza.Gen2.WriteModeE));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteTag']"
		[global::Android.Runtime.Register ("com/garveza/Gen2$WriteTag", DoNotGenerateAcw=true)]
		public class WriteTag : global::Com.Garveza.TagOp {

			// Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteTag']/field[@name='Epc']"
			[Register ("Epc")]
			public global::Com.Garveza.TagData Epc {
				get {
					// The field type Lcom/garveza/TagData; names a top-level class, so it has no
					// '$'. The value is wrapped as TagData with ownership of the local reference.
					return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagData> (_members.InstanceFields.GetObjectValue ("Epc.Lcom/garveza/TagData;", this).Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Local reference for the store, deleted in finally.
					IntPtr local_value = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("Epc.Lcom/garveza/TagData;", this, new JniObjectReference (local_value));
					} finally {
						JNIEnv.DeleteLocalRef (local_value);
					}
				}
			}

			/// <summary>
			/// Class handle for Gen2$WriteTag, taken from this type's table rather than TagOp's.
			/// </summary>
			internal  new static IntPtr class_ref {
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
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java WriteTag, passing the reference to TagOp.
			/// </summary>
			protected WriteTag (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Member table for com/garveza/Gen2$WriteTag.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/Gen2$WriteTag", typeof (WriteTag));

			// Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='Gen2$WriteTag']/constructor[@name='Gen2.WriteTag' and count(parameter)=1 and parameter[1][@type='com.garveza.TagData']]"
			[Register (".ctor", "(Lcom/garveza/TagData;)V", "")]
			public unsafe WriteTag (global::Com.Garveza.TagData epc) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
			{
				// A Handle that is already set means binding only, so no Java object is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// (Lcom/garveza/TagData;)V takes one object; a null epc is sent as a zero
					// handle.
					__args [0] = new JniArgumentValue ((epc == null) ? IntPtr.Zero : epc.Handle);
					global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.StartCreateInstance ("(Lcom/garveza/TagData;)V", this.GetType (), __args);
					SetHandle (reference.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/garveza/TagData;)V", this, __args);
				} finally {
					// Keeps epc reachable until both creation steps finish, since only its handle
					// was passed.
					GC.KeepAlive (epc);
				}
			}

		}
	}
}
#pragma warning restore 1591
