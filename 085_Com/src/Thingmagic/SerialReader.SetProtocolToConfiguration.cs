/*
 * Binds the Java class com.thingmagic.SerialReader and its nested types AntennaPort,
 * AntennaSelection, ConfigKey and Configuration to managed code through JNI. A managed-to-Java
 * call packs its arguments into a stack-allocated JniArgumentValue array. It then invokes the Java
 * member through the shared _members table, using a "name.descriptor" key, and keeps the managed
 * argument wrappers alive until the call returns. An overridable method also has a static n_
 * callback and a Get…Handler that caches a delegate to it, so a call arriving from Java reaches
 * the managed virtual method. Array arguments are copied into a new Java array before a call and
 * copied back afterwards in both directions. The nested enum wrappers read their constants from
 * Java static fields on every access.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic {

	public partial class SerialReader : global::Com.Thingmagic.Reader {


		/// <summary>
		/// JNI lookup table for com/thingmagic/SerialReader, shared by every SerialReader member
		/// below. Each call passes it a "name.descriptor" key, which it resolves to a Java member
		/// ID on this class. A signature change in the Java library must be mirrored in these key
		/// strings, or the lookup fails at run time.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SerialReader", typeof (SerialReader));

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setProtocol' and count(parameter)=1 and parameter[1][@type='com.thingmagic.TagProtocol']]"
		[Register ("setProtocol", "(Lcom/thingmagic/TagProtocol;)V", "GetSetProtocol_Lcom_thingmagic_TagProtocol_Handler")]
		protected virtual unsafe void SetProtocol (global::Com.Thingmagic.TagProtocol protocol)
		{
			// The key is the Java method name followed by its JNI descriptor: one
			// com.thingmagic.TagProtocol argument and a void (V) return.
			const string __id = "setProtocol.(Lcom/thingmagic/TagProtocol;)V";
			try {
				// stackalloc puts the single argument slot on the stack, so nothing is allocated
				// on the heap and the slot is only valid during this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null protocol is sent as a zero handle, which Java receives as null. A
				// non-null value must derive from Java.Lang.Object, or the cast throws
				// InvalidCastException before anything reaches Java.
				__args [0] = new JniArgumentValue ((protocol == null) ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				// If this object is an instance of a managed subclass, the call goes straight to
				// the Java SerialReader implementation instead of dispatching virtually. This way,
				// a base call made from an override does not loop back into that override.
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps the protocol wrapper reachable until the Java call has returned. Without
				// it, the collector could finalize the wrapper and release its handle while Java
				// is still using it.
				GC.KeepAlive (protocol);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setSearchAntennaList' and count(parameter)=1 and parameter[1][@type='int[]']]"
		[Register ("setSearchAntennaList", "([I)V", "GetSetSearchAntennaList_arrayIHandler")]
		protected virtual unsafe void SetSearchAntennaList (int[] list)
		{
			// ([I)V means one Java int[] argument and no return value.
			const string __id = "setSearchAntennaList.([I)V";
			// Copies the managed array into a new Java int array held by a local reference; this
			// copy is what Java reads and may modify.
			IntPtr native_list = JNIEnv.NewArray (list);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_list);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Only a non-null list produced a Java array, so only then is there anything to
				// copy back or free.
				if (list != null) {
					// Copies the Java array back into the caller's array, so edits Java made
					// during the call become visible afterwards. For example, passing {1, 2} and
					// having Java set element 0 to 4 leaves list as {4, 2}.
					JNIEnv.CopyArray (native_list, list);
					// Frees the local reference right away instead of waiting for the thread to
					// return to Java. A managed thread that makes many such calls would otherwise
					// accumulate local references.
					JNIEnv.DeleteLocalRef (native_list);
				}
				// Holds the managed array until the copy-back above is finished.
				GC.KeepAlive (list);
			}
		}

		/// <summary>
		/// Entry point Java calls when setSearchAntennaList reaches a managed subclass that
		/// overrides SetSearchAntennaList. DoNotTransfer means the JNI references still belong to
		/// the Java caller, so the wrappers neither take nor release them.
		/// </summary>
		static void n_SetSearchAntennaList_arrayI (IntPtr jnienv, IntPtr native__this, IntPtr native_list)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Turns the Java int[] into a new managed array that the managed method can read and
			// modify.
			int[] list = (int[]) JNIEnv.GetArray (native_list, JniHandleOwnership.DoNotTransfer, typeof (int));
			// A virtual call, so any managed override runs here.
			__this.SetSearchAntennaList (list);
			// Mirrors the managed side's edits back into the Java array, the reverse of the
			// copy-back in SetSearchAntennaList; a null array is left alone.
			if (list != null)
				JNIEnv.CopyArray (list, native_list);
		}

		/// <summary>
		/// Connector named in the Register attribute on SetSearchAntennaList; it returns a delegate
		/// to n_SetSearchAntennaList_arrayI, wrapped by JNINativeWrapper for invocation from Java.
		/// </summary>
		static Delegate GetSetSearchAntennaList_arrayIHandler ()
		{
			// The delegate is built on the first request and cached, so later requests return the
			// same instance.
			if (cb_setSearchAntennaList_arrayI == null)
				cb_setSearchAntennaList_arrayI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetSearchAntennaList_arrayI);
			return cb_setSearchAntennaList_arrayI;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='setSerialBaudRate' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("setSerialBaudRate", "(I)V", "GetSetSerialBaudRate_IHandler")]
		public virtual unsafe void SetSerialBaudRate (int rate)
		{
			// (I)V means one int argument and no return value.
			const string __id = "setSerialBaudRate.(I)V";
			// An int needs no JNI reference, so unlike the reference-taking methods there is no
			// try/finally to free handles or keep wrappers alive.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The rate is passed through unchanged; no range is checked here, so any validation of
			// the value happens on the Java side.
			__args [0] = new JniArgumentValue (rate);
			_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
		}

		/// <summary>
		/// Java-to-managed callback for setSerialBaudRate, reached when a managed subclass
		/// overrides SetSerialBaudRate; the int arrives by value and needs no conversion.
		/// </summary>
		static void n_SetSerialBaudRate_I (IntPtr jnienv, IntPtr native__this, int rate)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.SetSerialBaudRate (rate);
		}

		/// <summary>
		/// Connector for n_SetSerialBaudRate_I; it builds the wrapped delegate on the first request
		/// and returns the cached one afterwards.
		/// </summary>
		static Delegate GetSetSerialBaudRate_IHandler ()
		{
			if (cb_setSerialBaudRate_I == null)
				cb_setSerialBaudRate_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_SetSerialBaudRate_I);
			return cb_setSerialBaudRate_I;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='writeTag' and count(parameter)=2 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='com.thingmagic.TagData']]"
		[Register ("writeTag", "(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagData;)V", "GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler")]
		public override unsafe void WriteTag (global::Com.Thingmagic.ITagFilter oldID, global::Com.Thingmagic.TagData newID)
		{
			// Two reference arguments, a TagFilter then a TagData, with a void return; the slot
			// order in __args must follow this descriptor.
			const string __id = "writeTag.(Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagData;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				// Either argument may be null and is then passed as Java null. An ITagFilter must
				// be implemented by a Java.Lang.Object subclass, or the cast throws.
				__args [0] = new JniArgumentValue ((oldID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) oldID).Handle);
				__args [1] = new JniArgumentValue ((newID == null) ? IntPtr.Zero : ((global::Java.Lang.Object) newID).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Both wrappers stay reachable until after the invocation, so neither handle can
				// be released in the middle of the call.
				GC.KeepAlive (oldID);
				GC.KeepAlive (newID);
			}
		}

		/// <summary>
		/// Java-to-managed callback for writeTag. GetObject returns the managed wrapper for each
		/// reference without taking ownership, and a zero handle becomes null. The virtual WriteTag
		/// call then runs any managed override.
		/// </summary>
		static void n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_oldID, IntPtr native_newID)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var oldID = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_oldID, JniHandleOwnership.DoNotTransfer);
			var newID = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_newID, JniHandleOwnership.DoNotTransfer);
			__this.WriteTag (oldID, newID);
		}

		/// <summary>
		/// Connector for the writeTag callback; the wrapped delegate is created once and then
		/// reused.
		/// </summary>
		static Delegate GetWriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_Handler ()
		{
			if (cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ == null)
				cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_V) n_WriteTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_);
			return cb_writeTag_Lcom_thingmagic_TagFilter_Lcom_thingmagic_TagData_;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='writeTagMemBytes' and count(parameter)=4 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='byte[]']]"
		[Register ("writeTagMemBytes", "(Lcom/thingmagic/TagFilter;II[B)V", "GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler")]
		public override unsafe void WriteTagMemBytes (global::Com.Thingmagic.ITagFilter target, int bank, int address, byte[] data)
		{
			// The descriptor is a TagFilter, two ints (bank, then address) and a byte[], with a
			// void return.
			const string __id = "writeTagMemBytes.(Lcom/thingmagic/TagFilter;II[B)V";
			// The data bytes are copied into a new Java byte array under a local reference before
			// the call.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				// Four slots in descriptor order: target, bank, address, data. Swapping bank and
				// address would still compile but would send the two values to the wrong Java
				// parameters.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// The copy-back and release work as in SetSearchAntennaList: any bytes Java
				// changed end up in data, then the local reference is freed.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				// target and data stay reachable until the Java call and the copy-back have both
				// finished.
				GC.KeepAlive (target);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Java-to-managed callback for writeTagMemBytes. bank and address arrive as plain ints,
		/// while target and data come in as JNI references that are converted without taking
		/// ownership.
		/// </summary>
		static void n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			// The Java byte[] becomes a new managed byte[], which the override may modify.
			byte[] data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
			// Virtual call, so a managed override of WriteTagMemBytes runs.
			__this.WriteTagMemBytes (target, bank, address, data);
			// Writes the override's changes back into the Java array so the Java caller sees them.
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}

		/// <summary>
		/// Connector for the writeTagMemBytes callback; it caches the wrapped delegate after the
		/// first request.
		/// </summary>
		static Delegate GetWriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayBHandler ()
		{
			if (cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB == null)
				cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIL_V) n_WriteTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB);
			return cb_writeTagMemBytes_Lcom_thingmagic_TagFilter_IIarrayB;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='writeTagMemWords' and count(parameter)=4 and parameter[1][@type='com.thingmagic.TagFilter'] and parameter[2][@type='int'] and parameter[3][@type='int'] and parameter[4][@type='short[]']]"
		[Register ("writeTagMemWords", "(Lcom/thingmagic/TagFilter;II[S)V", "GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler")]
		public override unsafe void WriteTagMemWords (global::Com.Thingmagic.ITagFilter target, int bank, int address, short[] data)
		{
			// Same shape as writeTagMemBytes, except the payload is a short[] (S) array.
			const string __id = "writeTagMemWords.(Lcom/thingmagic/TagFilter;II[S)V";
			// Java short and C# short are both signed 16-bit values, so values such as -1 copy
			// over unchanged in both directions.
			IntPtr native_data = JNIEnv.NewArray (data);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue ((target == null) ? IntPtr.Zero : ((global::Java.Lang.Object) target).Handle);
				__args [1] = new JniArgumentValue (bank);
				__args [2] = new JniArgumentValue (address);
				__args [3] = new JniArgumentValue (native_data);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Copies Java's changes to the words back into data, then frees the local
				// reference; nothing is done for a null array.
				if (data != null) {
					JNIEnv.CopyArray (native_data, data);
					JNIEnv.DeleteLocalRef (native_data);
				}
				GC.KeepAlive (target);
				GC.KeepAlive (data);
			}
		}

		/// <summary>
		/// Java-to-managed callback for writeTagMemWords; it converts the arguments, runs the
		/// virtual method, then copies the managed array back into the Java one.
		/// </summary>
		static void n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS (IntPtr jnienv, IntPtr native__this, IntPtr native_target, int bank, int address, IntPtr native_data)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
			short[] data = (short[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (short));
			__this.WriteTagMemWords (target, bank, address, data);
			if (data != null)
				JNIEnv.CopyArray (data, native_data);
		}

		/// <summary>
		/// Connector for the writeTagMemWords callback; it builds the delegate on the first request
		/// and returns the cached one afterwards.
		/// </summary>
		static Delegate GetWriteTagMemWords_Lcom_thingmagic_TagFilter_IIarraySHandler ()
		{
			if (cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS == null)
				cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIIL_V) n_WriteTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS);
			return cb_writeTagMemWords_Lcom_thingmagic_TagFilter_IIarrayS;
		}

		/// <summary>
		/// DoNotGenerateAcw=true: no Java callable wrapper is produced, because this type binds the
		/// existing Java nested class SerialReader$AntennaPort.
		/// </summary>
		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$AntennaPort", DoNotGenerateAcw=true)]
		public class AntennaPort : global::Java.Lang.Object {

			/// <summary>
			/// Lookup table for the nested Java class. It is separate from SerialReader's table
			/// because field and method IDs are resolved per class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SerialReader$AntennaPort", typeof (AntennaPort));

			/// <summary>
			/// Raw JNI handle of the Java class, for code that needs the class reference directly.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				// Gives the base Java.Lang.Object machinery this class's lookup table, so calls
				// made through the wrapper resolve against SerialReader$AntennaPort.
				get { return _members; }
			}

			/// <summary>
			/// ThresholdClass and ThresholdType tell the base class which Java class and managed
			/// type this binding stands for, which lets it tell the bound type apart from a managed
			/// subclass.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used when wrapping an already existing Java object; transfer says whether this
			/// wrapper takes over the given reference.
			/// </summary>
			protected AntennaPort (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			[Register (".ctor", "()V", "")]
			public unsafe AntennaPort () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A non-zero handle means a Java peer already exists for this wrapper; creating
				// another instance would leave two Java objects behind one wrapper.
				if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
					return;

				JniObjectReference o;
				// Passing this.GetType() lets a managed subclass get an instance of its own Java
				// counterpart instead of a plain AntennaPort.
				o = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
				// The wrapper takes over the local reference returned by StartCreateInstance. The
				// handle is attached before FinishCreateInstance so that the constructor call has
				// a target.
				SetHandle (o.Handle, JniHandleOwnership.TransferLocalRef);
				// Runs the Java no-argument constructor on the newly allocated object.
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaPort']/field[@name='numPorts']"
			[Register ("numPorts")]
			public int NumPorts {
				// Every get or set goes to the Java field through JNI and nothing is cached on the
				// managed side, so a value written by Java code shows up on the next read. The key
				// is the field name plus the int descriptor.
				get { return _members.InstanceFields.GetInt32Value ("numPorts.I", this); }
				set { _members.InstanceFields.SetValue ("numPorts.I", this, value); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaPort']/field[@name='portTerminatedList']"
			[Register ("portTerminatedList")]
			public global::System.Collections.Generic.IList<int> PortTerminatedList {
				get {
					// Reads the int[] field and wraps it in a list. TransferLocalRef hands the
					// local reference from the field read to the wrapper, which then owns it.
					return global::Android.Runtime.JavaArray<int>.FromJniHandle (_members.InstanceFields.GetObjectValue ("portTerminatedList.[I", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					// Creates a Java int[] from the managed list under a local reference.
					IntPtr native_value = global::Android.Runtime.JavaArray<int>.ToLocalJniHandle (value);
					try {
						// Once stored, the Java field holds its own reference to the array, so the
						// local reference is no longer needed after this line.
						_members.InstanceFields.SetValue ("portTerminatedList.[I", this, new JniObjectReference (native_value));
					} finally {
						// Freed in finally so the local reference is released even if the field
						// write throws.
						JNIEnv.DeleteLocalRef (native_value);
					}
				}
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaPort']/field[@name='rxAntenna']"
			[Register ("rxAntenna")]
			public int RxAntenna {
				// Live field access on every call, the same as NumPorts, for the Java rxAntenna
				// field.
				get { return _members.InstanceFields.GetInt32Value ("rxAntenna.I", this); }
				set { _members.InstanceFields.SetValue ("rxAntenna.I", this, value); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaPort']/field[@name='txAntenna']"
			[Register ("txAntenna")]
			public int TxAntenna {
				// Live field access on every call, the same as NumPorts, for the Java txAntenna
				// field.
				get { return _members.InstanceFields.GetInt32Value ("txAntenna.I", this); }
				set { _members.InstanceFields.SetValue ("txAntenna.I", this, value); }
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']"
		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$AntennaSelection", DoNotGenerateAcw=true)]
		public sealed class AntennaSelection : global::Java.Lang.Enum {


			/// <summary>
			/// Lookup table for the Java enum SerialReader$AntennaSelection, used by its constant
			/// properties and its static methods.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SerialReader$AntennaSelection", typeof (AntennaSelection));

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/field[@name='ANTENNA_1_THEN_2']"
			[Register ("ANTENNA_1_THEN_2")]
			public static global::Com.Thingmagic.SerialReader.AntennaSelection Antenna1Then2 {
				// Each read fetches the Java static field and maps it to a managed wrapper, taking
				// over the local reference the read returned.
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (_members.StaticFields.GetObjectValue ("ANTENNA_1_THEN_2.Lcom/thingmagic/SerialReader$AntennaSelection;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/field[@name='ANTENNA_2_THEN_1']"
			[Register ("ANTENNA_2_THEN_1")]
			public static global::Com.Thingmagic.SerialReader.AntennaSelection Antenna2Then1 {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (_members.StaticFields.GetObjectValue ("ANTENNA_2_THEN_1.Lcom/thingmagic/SerialReader$AntennaSelection;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/field[@name='CONFIGURED_ANTENNA']"
			[Register ("CONFIGURED_ANTENNA")]
			public static global::Com.Thingmagic.SerialReader.AntennaSelection ConfiguredAntenna {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (_members.StaticFields.GetObjectValue ("CONFIGURED_ANTENNA.Lcom/thingmagic/SerialReader$AntennaSelection;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/field[@name='CONFIGURED_LIST']"
			[Register ("CONFIGURED_LIST")]
			public static global::Com.Thingmagic.SerialReader.AntennaSelection ConfiguredList {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (_members.StaticFields.GetObjectValue ("CONFIGURED_LIST.Lcom/thingmagic/SerialReader$AntennaSelection;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Raw JNI handle of the Java enum class.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal constructor, so managed code cannot make new constants; instances come from
			/// Java through the properties, ValueOf and Values.
			/// </summary>
			internal AntennaSelection (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$AntennaSelection;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.AntennaSelection ValueOf (string name)
			{
				// Converts the name to a Java string under a local reference; the finally block
				// frees it whether valueOf succeeds or throws.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					// Java's Enum.valueOf returns the constant whose name matches exactly and
					// throws IllegalArgumentException for any other name. For example,
					// "CONFIGURED_LIST" yields ConfiguredList, while "configured_list" throws.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$AntennaSelection;", __args);
					// Wraps the returned constant and takes ownership of the local reference that
					// the call returned.
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.AntennaSelection> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.AntennaSelection']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/thingmagic/SerialReader$AntennaSelection;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.AntennaSelection[] Values ()
			{
				// Java's values() returns a new array in declaration order on every call. That
				// array is converted here into a managed array of wrappers, so changing it does
				// not affect the enum.
				return (global::Com.Thingmagic.SerialReader.AntennaSelection[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/thingmagic/SerialReader$AntennaSelection;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SerialReader.AntennaSelection));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ConfigKey']"
		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$ConfigKey", DoNotGenerateAcw=true)]
		public sealed class ConfigKey : global::Java.Lang.Enum {


			/// <summary>
			/// Lookup table for the Java enum SerialReader$ConfigKey.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/thingmagic/SerialReader$ConfigKey", typeof (ConfigKey));

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ConfigKey']/field[@name='ALL']"
			[Register ("ALL")]
			public static global::Com.Thingmagic.SerialReader.ConfigKey All {
				// Reads the ALL constant from its Java static field on every access and returns
				// its managed wrapper.
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.ConfigKey> (_members.StaticFields.GetObjectValue ("ALL.Lcom/thingmagic/SerialReader$ConfigKey;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal constructor; ConfigKey instances are only obtained from Java through All,
			/// ValueOf and Values.
			/// </summary>
			internal ConfigKey (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ConfigKey']/method[@name='getValue' and count(parameter)=0]"
			public unsafe int Value {
				[Register ("getValue", "()I", "")]
				get {
					const string __id = "getValue.()I";
					// Calls Java getValue() on this constant with virtual dispatch and returns its
					// int unchanged; every read of Value is a separate JNI call.
					var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
					return __rm;
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ConfigKey']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
			[Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ConfigKey;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.ConfigKey ValueOf (string name)
			{
				// Converts the name to a Java string, calls valueOf, and frees the string's local
				// reference in finally. An unknown name makes Java throw, as in
				// AntennaSelection.ValueOf.
				IntPtr native_name = JNIEnv.NewString (name);
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/SerialReader$ConfigKey;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.ConfigKey> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_name);
				}
			}

			// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.ConfigKey']/method[@name='values' and count(parameter)=0]"
			[Register ("values", "()[Lcom/thingmagic/SerialReader$ConfigKey;", "")]
			public static unsafe global::Com.Thingmagic.SerialReader.ConfigKey[] Values ()
			{
				// A new managed array of ConfigKey wrappers for each call, built from the array
				// Java's values() returns.
				return (global::Com.Thingmagic.SerialReader.ConfigKey[]) JNIEnv.GetArray (_members.StaticMethods.InvokeObjectMethod ("values.()[Lcom/thingmagic/SerialReader$ConfigKey;", null).Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.SerialReader.ConfigKey));
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']"
		[global::Android.Runtime.Register ("com/thingmagic/SerialReader$Configuration", DoNotGenerateAcw=true)]
		public sealed partial class Configuration : global::Java.Lang.Enum {


			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='ANTENNA_CONTROL_GPIO']"
			[Register ("ANTENNA_CONTROL_GPIO")]
			public static global::Com.Thingmagic.SerialReader.Configuration AntennaControlGpio {
				// Each Configuration constant is read from its Java static field through the
				// class's _members table every time the property is read.
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("ANTENNA_CONTROL_GPIO.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='EXTENDED_EPC']"
			[Register ("EXTENDED_EPC")]
			public static global::Com.Thingmagic.SerialReader.Configuration ExtendedEpc {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("EXTENDED_EPC.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='RECORD_HIGHEST_RSSI']"
			[Register ("RECORD_HIGHEST_RSSI")]
			public static global::Com.Thingmagic.SerialReader.Configuration RecordHighestRssi {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("RECORD_HIGHEST_RSSI.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='RSSI_IN_DBM']"
			[Register ("RSSI_IN_DBM")]
			public static global::Com.Thingmagic.SerialReader.Configuration RssiInDbm {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("RSSI_IN_DBM.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='SAFETY_ANTENNA_CHECK']"
			[Register ("SAFETY_ANTENNA_CHECK")]
			public static global::Com.Thingmagic.SerialReader.Configuration SafetyAntennaCheck {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("SAFETY_ANTENNA_CHECK.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='SAFETY_TEMPERATURE_CHECK']"
			[Register ("SAFETY_TEMPERATURE_CHECK")]
			public static global::Com.Thingmagic.SerialReader.Configuration SafetyTemperatureCheck {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("SAFETY_TEMPERATURE_CHECK.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='TRANSMIT_POWER_SAVE']"
			[Register ("TRANSMIT_POWER_SAVE")]
			public static global::Com.Thingmagic.SerialReader.Configuration TransmitPowerSave {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("TRANSMIT_POWER_SAVE.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='UNIQUE_BY_ANTENNA']"
			[Register ("UNIQUE_BY_ANTENNA")]
			public static global::Com.Thingmagic.SerialReader.Configuration UniqueByAntenna {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("UNIQUE_BY_ANTENNA.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader.Configuration']/field[@name='UNIQUE_BY_DATA']"
			[Register ("UNIQUE_BY_DATA")]
			public static global::Com.Thingmagic.SerialReader.Configuration UniqueByData {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Configuration> (_members.StaticFields.GetObjectValue ("UNIQUE_BY_DATA.Lcom/thingmagic/SerialReader$Configuration;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Raw JNI handle of the Java Configuration enum class.
			/// </summary>
			internal static IntPtr class_ref {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal constructor; Configuration constants only come from Java through the static
			/// properties.
			/// </summary>
			internal Configuration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.thingmagic']/class[@name='SerialReader']/method[@name='addTransportListener' and count(parameter)=1 and parameter[1][@type='com.thingmagic.ITransportListener']]"
		public event global::System.EventHandler<global::Com.Thingmagic.TransportEventArgs> Transport {
			// The first handler creates an ITransportListenerImplementor, registers it with the
			// Java reader through AddTransportListener and keeps it weakly in
			// weak_implementor_AddTransportListener. Later handlers are added to that same
			// implementor while it is still alive.
			add {
				global::Java.Interop.EventHelper.AddEventHandler<global::Com.Thingmagic.ITransportListener, global::Com.Thingmagic.ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						__CreateITransportListenerImplementor,
						AddTransportListener,
						__h => __h.Handler += value);
			}
			remove {
				// Detaches the handler. Once __IsEmpty reports that no handlers remain, the
				// implementor is removed from Java through RemoveTransportListener and the stored
				// reference is cleared.
				global::Java.Interop.EventHelper.RemoveEventHandler<global::Com.Thingmagic.ITransportListener, global::Com.Thingmagic.ITransportListenerImplementor>(
						ref weak_implementor_AddTransportListener,
						global::Com.Thingmagic.ITransportListenerImplementor.__IsEmpty,
						__v => RemoveTransportListener (__v),
						__h => __h.Handler -= value);
			}
		}

		/// <summary>
		/// Factory passed to the add accessor; it builds a new implementor around this reader each
		/// time EventHelper needs one.
		/// </summary>
		global::Com.Thingmagic.ITransportListenerImplementor __CreateITransportListenerImplementor ()
		{
			return new global::Com.Thingmagic.ITransportListenerImplementor (this);
		}
	}
}
