/*
 * Wraps a Java read-plan class: four properties map straight to its antennas, filter, op and
 * protocol fields, and four constructors call the matching Java constructors. Every field access
 * and constructor resolves through the static _members table using name and JNI signature strings.
 * The constructors with arguments marshal them into a stack array of JniArgumentValue. They create
 * and bind the Java object, then copy the Java antenna array back into the caller's int array and
 * free the temporary reference. Reading a property always asks Java for the current field value;
 * nothing is cached on the managed side.
 */
using System;
using Android.Runtime;
using Java.Interop;
using System.Collections.Generic;

namespace Com.Thingmagic
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']"
	[global::Android.Runtime.Register("com/thingmagic/SimpleReadPlan", DoNotGenerateAcw = true)]
	public class SimpleReadPlan : ReadPlan
	{

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/field[@name='antennas']"
		[Register ("antennas")]
		public IList<int> Antennas {
			get {
				// JNI signature of an int array; the getter and setter must use the same key.
				const string __id = "antennas.[I";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Wraps the Java int array returned for the field and takes ownership of its local
				// reference.
				return global::Android.Runtime.JavaArray<int>.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "antennas.[I";
				// Creates a local Java int array from the managed list. It is deleted after the
				// store, because the Java field then holds the array itself.
				IntPtr native_value = JavaArray<int>.ToLocalJniHandle (value);

				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/field[@name='filter']"
		[Register ("filter")]
		public global::Com.Thingmagic.ITagFilter Filter {
			get {
				const string __id = "filter.Lcom/thingmagic/TagFilter;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// The field is typed as a Java interface, so the result is marshaled as ITagFilter
				// rather than a concrete class.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "filter.Lcom/thingmagic/TagFilter;";
				// ToLocalJniHandle makes a new local reference for the wrapper's Java object. The
				// finally block releases it even if the field store throws.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);

				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/field[@name='op']"
		[Register ("op")]
		public global::Com.Thingmagic.TagOp Op {
			get {
				const string __id = "op.Lcom/thingmagic/TagOp;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Wraps the op field's current Java object each time it is read.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagOp> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "op.Lcom/thingmagic/TagOp;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);

				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/field[@name='protocol']"
		[Register ("protocol")]
		public global::Com.Thingmagic.TagProtocol Protocol {
			get {
				const string __id = "protocol.Lcom/thingmagic/TagProtocol;";

				var __v = _members.InstanceFields.GetObjectValue (__id, this);
				// Returns the protocol field as a TagProtocol wrapper, taking over the local
				// reference.
				return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagProtocol> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				const string __id = "protocol.Lcom/thingmagic/TagProtocol;";
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);

				try {
					_members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}


		/// <summary>
		/// Raw Java class handle from _members; hides the ReadPlan member of the same name.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override JniPeerMembers JniPeerMembers {
			get {
				// Gives base-class code this type's member table so lookups target this Java
				// class.
				return _members;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Same class handle as class_ref, reported with ThresholdType as the binding boundary.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, which is SimpleReadPlan.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; protected so subclasses can chain to it.
		/// </summary>
		protected SimpleReadPlan (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/constructor[@name='SimpleReadPlan' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe SimpleReadPlan () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when a Java instance is already attached to this wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Same three-step create, bind and finish sequence as the other constructors, with no
			// arguments.
			var __o = _members.InstanceMethods.StartCreateInstance ("()V", ((object) this).GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/constructor[@name='SimpleReadPlan' and count(parameter)=2 and parameter[1][@type='int[]'] and parameter[2][@type='com.thingmagic.TagProtocol']]"
		[Register (".ctor", "([ILcom/thingmagic/TagProtocol;)V", "")]
		public unsafe SimpleReadPlan (int[] antennaList, global::Com.Thingmagic.TagProtocol protocol) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// NewArray copies the managed ints into a new Java int array passed as the first
			// argument.
			IntPtr native_antennaList = JNIEnv.NewArray (antennaList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_antennaList);
				// A null protocol is passed as a zero handle, which Java receives as null.
				// Otherwise the wrapper's own handle is passed without a new reference.
				__args [1] = new JniArgumentValue (protocol == null ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				var __o = _members.InstanceMethods.StartCreateInstance ("([ILcom/thingmagic/TagProtocol;)V", ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/thingmagic/TagProtocol;)V", this, __args);
			} finally {
				// Writes the Java array's current values back into antennaList so the caller sees
				// any change the Java constructor made. For example, {1, 2} goes to Java as int[2]
				// and comes back with whatever values Java left there. The copy and delete only
				// run for a non-null list.
				if (antennaList != null) {
					JNIEnv.CopyArray (native_antennaList, antennaList);
					JNIEnv.DeleteLocalRef (native_antennaList);
				}
				// Keeps the managed arguments reachable until the native call has finished using
				// the raw handles taken from them.
				global::System.GC.KeepAlive (antennaList);
				global::System.GC.KeepAlive (protocol);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/constructor[@name='SimpleReadPlan' and count(parameter)=5 and parameter[1][@type='int[]'] and parameter[2][@type='com.thingmagic.TagProtocol'] and parameter[3][@type='com.thingmagic.TagFilter'] and parameter[4][@type='com.thingmagic.TagOp'] and parameter[5][@type='int']]"
		[Register (".ctor", "([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagOp;I)V", "")]
		public unsafe SimpleReadPlan (int[] antennaList, global::Com.Thingmagic.TagProtocol protocol, global::Com.Thingmagic.ITagFilter filter, global::Com.Thingmagic.TagOp op, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_antennaList = JNIEnv.NewArray (antennaList);
			try {
				// Five slots whose order must match the signature: antenna array, protocol,
				// filter, op, then weight.
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_antennaList);
				__args [1] = new JniArgumentValue (protocol == null ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [2] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new JniArgumentValue (op == null ? IntPtr.Zero : ((global::Java.Lang.Object) op).Handle);
				// weight is passed by value as a Java int, so it needs no reference cleanup.
				__args [4] = new JniArgumentValue (weight);
				var __o = _members.InstanceMethods.StartCreateInstance ("([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagOp;I)V", ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;Lcom/thingmagic/TagOp;I)V", this, __args);
			} finally {
				if (antennaList != null) {
					JNIEnv.CopyArray (native_antennaList, antennaList);
					JNIEnv.DeleteLocalRef (native_antennaList);
				}
				// Each object argument whose raw handle went into __args is kept alive here.
				global::System.GC.KeepAlive (antennaList);
				global::System.GC.KeepAlive (protocol);
				global::System.GC.KeepAlive (filter);
				global::System.GC.KeepAlive (op);
			}
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.thingmagic']/class[@name='SimpleReadPlan']/constructor[@name='SimpleReadPlan' and count(parameter)=4 and parameter[1][@type='int[]'] and parameter[2][@type='com.thingmagic.TagProtocol'] and parameter[3][@type='com.thingmagic.TagFilter'] and parameter[4][@type='int']]"
		[Register (".ctor", "([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;I)V", "")]
		public unsafe SimpleReadPlan (int[] antennaList, global::Com.Thingmagic.TagProtocol protocol, global::Com.Thingmagic.ITagFilter filter, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_antennaList = JNIEnv.NewArray (antennaList);
			try {
				// Four slots matching the overload without op: array, protocol, filter, weight.
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_antennaList);
				__args [1] = new JniArgumentValue (protocol == null ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [2] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new JniArgumentValue (weight);
				var __o = _members.InstanceMethods.StartCreateInstance ("([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;I)V", ((object) this).GetType (), __args);
				SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/thingmagic/TagProtocol;Lcom/thingmagic/TagFilter;I)V", this, __args);
			} finally {
				// Same copy-back and release of the antenna array as the other constructors.
				if (antennaList != null) {
					JNIEnv.CopyArray (native_antennaList, antennaList);
					JNIEnv.DeleteLocalRef (native_antennaList);
				}
				global::System.GC.KeepAlive (antennaList);
				global::System.GC.KeepAlive (protocol);
				global::System.GC.KeepAlive (filter);
			}
		}

		/// <summary>
		/// Static table for the Java read-plan class that every member above relies on.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/SimpleReadPlan", typeof (SimpleReadPlan));
	}
}
