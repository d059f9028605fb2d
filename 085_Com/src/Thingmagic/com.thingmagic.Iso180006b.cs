/*
 * Exposes the Java class Iso180006b and its nested types to C# as managed wrappers, and wraps any
 * Java object implementing the TagFilter interface. Each wrapper keeps one static JniPeerMembers
 * table built from its JNI class name, and every property, method and constructor forwards to Java
 * through a member id of the form "name.descriptor". Enum wrappers read their constants from Java
 * static fields on each access. Constructors create the Java object first and then adopt its
 * handle. Select and ITagFilterInvoker also carry callback entry points so Java can call matches
 * back into managed code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Java.Interop;

namespace Com.Thingmagic
{
	/// <java-name>com/thingmagic/Iso180006b</java-name>
	[global::Android.Runtime.Register ("com/thingmagic/Iso180006b", DoNotGenerateAcw=true)]
	public class Iso180006b : global::Java.Lang.Object {

		/// <summary>
		/// Returns the JNI class handle held by this type's member table; `new` hides the base
		/// class's own class_ref so each wrapper reports its own Java class.
		/// </summary>
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// The runtime resolves field and method ids through this table, so each wrapper must
		/// return its own _members for lookups to resolve against its own Java class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the Java class bound by this wrapper, taken from the same member table as
		/// class_ref.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type that the member table was built for, which here is Iso180006b.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer says whether the wrapper
		/// takes over the given reference or leaves it with the caller.
		/// </summary>
		protected Iso180006b (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// The JNI name must match the Java class exactly, nested classes included with '$'; a
		/// mismatch only shows up at runtime when the first lookup fails.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b", typeof (Iso180006b));

		/// <java-name>com/thingmagic/Iso180006b$LinkFrequency</java-name>
		[global::Android.Runtime.Register ("com/thingmagic/Iso180006b$LinkFrequency", DoNotGenerateAcw=true)]
		public sealed class LinkFrequency : global::Java.Lang.Enum {

			/// <summary>
			/// Each get reads the Java static field again and wraps the result; the id pairs the
			/// field name with its JNI type descriptor, and TransferLocalRef lets the wrapper take
			/// over the local reference that was returned.
			/// </summary>
			[global::Android.Runtime.Register ("LINK160KHZ")]
			public static global::Com.Thingmagic.Iso180006b.LinkFrequency Link160khz {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.LinkFrequency> (_members.StaticFields.GetObjectValue ("LINK160KHZ.Lcom/thingmagic/Iso180006b$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Read the same way as Link160khz; only the field name differs.
			/// </summary>
			[global::Android.Runtime.Register ("LINK40KHZ")]
			public static global::Com.Thingmagic.Iso180006b.LinkFrequency Link40khz {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.LinkFrequency> (_members.StaticFields.GetObjectValue ("LINK40KHZ.Lcom/thingmagic/Iso180006b$LinkFrequency;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Same role as the outer class_ref, but resolved against the nested LinkFrequency
			/// class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the LinkFrequency table so field and method lookups resolve against the enum
			/// class rather than the outer one.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the LinkFrequency Java class from its own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type the LinkFrequency table was built for.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only the runtime wraps enum instances; user code obtains constants
			/// through the static properties, ValueOf or Values.
			/// </summary>
			internal LinkFrequency (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed on the nested class name with '$', which is how JNI names nested Java classes.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b$LinkFrequency", typeof (LinkFrequency));

			/// <summary>
			/// Calls the Java enum's static valueOf; a name that matches no constant makes Java
			/// throw, and that exception reaches the caller.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Iso180006b$LinkFrequency;", "")]
			public static unsafe global::Com.Thingmagic.Iso180006b.LinkFrequency ValueOf (string name)
			{
				// The managed string is copied into a new Java string local reference, and the
				// finally block deletes it whether or not the call throws.
				var native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
					// The result comes back as a local reference, which GetObject takes over
					// through TransferLocalRef.
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Iso180006b$LinkFrequency;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.LinkFrequency> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Calls the Java static values() and converts the returned Java array into a managed
			/// array of wrappers, in declaration order.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/Iso180006b$LinkFrequency;", "")]
			public static unsafe global::Com.Thingmagic.Iso180006b.LinkFrequency[] Values ()
			{
				const string __id = "values.()[Lcom/thingmagic/Iso180006b$LinkFrequency;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					// GetArray takes ownership of the Java array reference and builds one wrapper
					// per element. The finally block is empty because there is no local argument
					// to release.
					return (global::Com.Thingmagic.Iso180006b.LinkFrequency[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Iso180006b.LinkFrequency));
				} finally {
				}
			}

		}

		/// <java-name>com/thingmagic/Iso180006b$LockAction</java-name>
		[global::Android.Runtime.Register ("com/thingmagic/Iso180006b$LockAction", DoNotGenerateAcw=true)]
		public class LockAction : global::Com.Thingmagic.TagLockAction {

			/// <summary>
			/// Resolved against the nested LockAction class, not against TagLockAction.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the LockAction table so lookups resolve against this nested class instead of
			/// its base.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the LockAction Java class from its own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type the LockAction table was built for.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java LockAction without running the Java
			/// constructor.
			/// </summary>
			protected LockAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed on the nested LockAction class name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b$LockAction", typeof (LockAction));
			/// <java-name>com/thingmagic/Iso180006b$LockAction</java-name>
			[global::Android.Runtime.Register (".ctor", "(I)V", "")]
			public unsafe LockAction (int address) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle is already set when the runtime activated this wrapper for an existing
				// Java object; in that case no second Java object is created.
				if (Handle != global::System.IntPtr.Zero)
					return;

				// JNI descriptor for a constructor taking one int and returning void; it must
				// match the Java constructor or the lookup fails.
				const string __id = "(I)V";
				var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				__args [0] = new global::Java.Interop.JniArgumentValue (address);
				// StartCreateInstance receives the runtime type, so a managed subclass is built
				// through its own Java class. SetHandle adopts the returned local reference before
				// FinishCreateInstance completes construction with the same arguments, and this
				// order must be kept.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			}
		}

		/// <java-name>com/thingmagic/Iso180006b$Select</java-name>
		[global::Android.Runtime.Register ("com/thingmagic/Iso180006b$Select", DoNotGenerateAcw=true)]
		public class Select : global::Java.Lang.Object, global::Com.Thingmagic.ITagFilter {

			/// <summary>
			/// Reads and writes the Java instance field invert (descriptor Z, boolean) directly on
			/// each access; there is no managed copy, so a change made on the Java side is seen on
			/// the next get.
			/// </summary>
			[global::Android.Runtime.Register ("invert")]
			public bool Invert {
				get {
					const string __id = "invert.Z";
					return _members.InstanceFields.GetBooleanValue (__id, this);
				}
				set {
					const string __id = "invert.Z";
					_members.InstanceFields.SetValue (__id, this, value);
				}
			}

			/// <summary>
			/// Resolved against the nested Select class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the Select table, against which the invert field and the matches method are
			/// resolved.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the Select Java class from its own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type the Select table was built for.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java Select object.
			/// </summary>
			protected Select (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed on the nested Select class name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b$Select", typeof (Select));
			/// <java-name>com/thingmagic/Iso180006b$Select</java-name>
			[global::Android.Runtime.Register (".ctor", "(ZLcom/thingmagic/Iso180006b$SelectOp;IB[B)V", "")]
			public unsafe Select (bool invert, global::Com.Thingmagic.Iso180006b.SelectOp op, int address, sbyte mask, byte[] data) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				const string __id = "(ZLcom/thingmagic/Iso180006b$SelectOp;IB[B)V";
				// data is copied into a new Java byte array; the finally block acts on it only
				// when data is not null.
				IntPtr native_data = global::Android.Runtime.JNIEnv.NewArray (data);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [5];
					__args [0] = new global::Java.Interop.JniArgumentValue (invert);
					// A null op is passed to Java as a null reference instead of raising a managed
					// exception here.
					__args [1] = new global::Java.Interop.JniArgumentValue ((op == null) ? IntPtr.Zero : ((global::Java.Lang.Object) op).Handle);
					__args [2] = new global::Java.Interop.JniArgumentValue (address);
					__args [3] = new global::Java.Interop.JniArgumentValue (mask);
					__args [4] = new global::Java.Interop.JniArgumentValue (native_data);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Copies the Java array back into data so that any change the Java constructor
					// made to it is visible to the caller, then deletes the local reference.
					if (data != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_data, data);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_data);
					}
					// Keeps op and data reachable until the JNI call has returned, so their
					// handles stay valid during it.
					global::System.GC.KeepAlive (op);
					global::System.GC.KeepAlive (data);
				}
			}

			/// <summary>
			/// Holds the callback delegate once it is made, so later requests reuse the same
			/// delegate.
			/// </summary>
			static Delegate cb_matches_Lcom_thingmagic_TagData_;
			/// <summary>
			/// The runtime finds this method by the connector name given in the Register attribute
			/// on Matches; it is used when a managed subclass overrides Matches, so that Java calls
			/// are routed to n_Matches.
			/// </summary>
			static Delegate GetMatches_Lcom_thingmagic_TagData_Handler ()
			{
				if (cb_matches_Lcom_thingmagic_TagData_ == null)
					cb_matches_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Matches_Lcom_thingmagic_TagData_);
				return cb_matches_Lcom_thingmagic_TagData_;
			}

			/// <summary>
			/// Java calls this entry point. Both references are wrapped with DoNotTransfer because
			/// JNI still owns them, and the call to Matches is virtual, so an override in a managed
			/// subclass runs. A null Java tag arrives as null.
			/// </summary>
			static bool n_Matches_Lcom_thingmagic_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_t)
			{
				global::Com.Thingmagic.Iso180006b.Select __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.Select> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
				global::Com.Thingmagic.TagData? t = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_t, JniHandleOwnership.DoNotTransfer);
				bool __ret = __this.Matches (t);
				return __ret;
			}

			[global::Android.Runtime.Register ("matches", "(Lcom/thingmagic/TagData;)Z", "GetMatches_Lcom_thingmagic_TagData_Handler")]
			public virtual unsafe bool Matches (global::Com.Thingmagic.TagData? t)
			{
				const string __id = "matches.(Lcom/thingmagic/TagData;)Z";
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((t == null) ? IntPtr.Zero : ((global::Java.Lang.Object) t).Handle);
					// Dispatched virtually on the Java side, so a Java subclass's matches runs
					// when this wraps one.
					var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
					return __rm;
				} finally {
					// Keeps t reachable until the call returns so its handle stays valid.
					global::System.GC.KeepAlive (t);
				}
			}

		}

		/// <java-name>com/thingmagic/Iso180006b$SelectOp</java-name>
		[global::Android.Runtime.Register ("com/thingmagic/Iso180006b$SelectOp", DoNotGenerateAcw=true)]
		public sealed class SelectOp : global::Java.Lang.Enum {

			/// <summary>
			/// Read on each access from the Java static field EQUALS.
			/// </summary>
			[global::Android.Runtime.Register ("EQUALS")]
			public static global::Com.Thingmagic.Iso180006b.SelectOp Equals {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.SelectOp> (_members.StaticFields.GetObjectValue ("EQUALS.Lcom/thingmagic/Iso180006b$SelectOp;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[global::Android.Runtime.Register ("GREATERTHAN")]
			public static global::Com.Thingmagic.Iso180006b.SelectOp Greaterthan {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.SelectOp> (_members.StaticFields.GetObjectValue ("GREATERTHAN.Lcom/thingmagic/Iso180006b$SelectOp;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[global::Android.Runtime.Register ("LESSTHAN")]
			public static global::Com.Thingmagic.Iso180006b.SelectOp Lessthan {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.SelectOp> (_members.StaticFields.GetObjectValue ("LESSTHAN.Lcom/thingmagic/Iso180006b$SelectOp;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			[global::Android.Runtime.Register ("NOTEQUALS")]
			public static global::Com.Thingmagic.Iso180006b.SelectOp Notequals {
				get { return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.SelectOp> (_members.StaticFields.GetObjectValue ("NOTEQUALS.Lcom/thingmagic/Iso180006b$SelectOp;").Handle, JniHandleOwnership.TransferLocalRef); }
			}

			/// <summary>
			/// Resolved against the nested SelectOp class.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the SelectOp table so lookups resolve against the enum class.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the SelectOp Java class from its own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type the SelectOp table was built for.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Internal, so only the runtime wraps SelectOp instances.
			/// </summary>
			internal SelectOp (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed on the nested SelectOp class name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b$SelectOp", typeof (SelectOp));

			/// <summary>
			/// Works like LinkFrequency.ValueOf: an unknown name makes Java throw, and the string
			/// local reference is deleted in finally.
			/// </summary>
			[global::Android.Runtime.Register ("valueOf", "(Ljava/lang/String;)Lcom/thingmagic/Iso180006b$SelectOp;", "")]
			public static unsafe global::Com.Thingmagic.Iso180006b.SelectOp ValueOf (string name)
			{
				var native_name = global::Android.Runtime.JNIEnv.NewString (name);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_name);
					var __rm = _members.StaticMethods.InvokeObjectMethod ("valueOf.(Ljava/lang/String;)Lcom/thingmagic/Iso180006b$SelectOp;", __args);
					return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Iso180006b.SelectOp> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_name);
				}
			}

			/// <summary>
			/// Works like LinkFrequency.Values, returning the Java constants in declaration order.
			/// </summary>
			[global::Android.Runtime.Register ("values", "()[Lcom/thingmagic/Iso180006b$SelectOp;", "")]
			public static unsafe global::Com.Thingmagic.Iso180006b.SelectOp[] Values ()
			{
				const string __id = "values.()[Lcom/thingmagic/Iso180006b$SelectOp;";
				try {
					var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
					return (global::Com.Thingmagic.Iso180006b.SelectOp[]) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::Com.Thingmagic.Iso180006b.SelectOp));
				} finally {
				}
			}

		}

		/// <java-name>com/thingmagic/Iso180006b$TagData</java-name>
		[global::Android.Runtime.Register ("com/thingmagic/Iso180006b$TagData", DoNotGenerateAcw=true)]
		public class TagData : global::Com.Thingmagic.TagData {

			/// <summary>
			/// Resolved against the nested TagData class rather than its base.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			/// <summary>
			/// Returns the nested TagData table so lookups resolve against this class instead of
			/// the base tag type.
			/// </summary>
			[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			/// <summary>
			/// Reports the nested TagData Java class from its own member table.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			/// <summary>
			/// Reports the managed type the nested TagData table was built for.
			/// </summary>
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Used by the runtime to wrap an existing Java object of this class.
			/// </summary>
			protected TagData (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// Keyed on the nested TagData class name.
			/// </summary>
			static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/Iso180006b$TagData", typeof (TagData));

			/// <java-name>com/thingmagic/Iso180006b$TagData</java-name>
			[global::Android.Runtime.Register (".ctor", "([B)V", "")]
			public unsafe TagData (byte[] bEPC) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				const string __id = "([B)V";
				IntPtr native_bEPC = global::Android.Runtime.JNIEnv.NewArray (bEPC);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_bEPC);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (bEPC != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_bEPC, bEPC);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bEPC);
					}
					global::System.GC.KeepAlive (bEPC);
				}
			}

			/// <java-name>com/thingmagic/Iso180006b$TagData</java-name>
			[global::Android.Runtime.Register (".ctor", "([B[B)V", "")]
			public unsafe TagData (byte[] bEPC, byte[] crc) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				const string __id = "([B[B)V";
				IntPtr native_bEPC = global::Android.Runtime.JNIEnv.NewArray (bEPC);
				IntPtr native_crc = global::Android.Runtime.JNIEnv.NewArray (crc);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_bEPC);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_crc);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					if (bEPC != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_bEPC, bEPC);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_bEPC);
					}
					if (crc != null) {
						global::Android.Runtime.JNIEnv.CopyArray (native_crc, crc);
						global::Android.Runtime.JNIEnv.DeleteLocalRef (native_crc);
					}
					global::System.GC.KeepAlive (bEPC);
					global::System.GC.KeepAlive (crc);
				}
			}

			/// <java-name>com/thingmagic/Iso180006b$TagData</java-name>
			[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;)V", "")]
			public unsafe TagData (string sEPC) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				const string __id = "(Ljava/lang/String;)V";
				var native_sEPC = global::Android.Runtime.JNIEnv.NewString (sEPC);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_sEPC);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_sEPC);
				}
			}

			/// <java-name>com/thingmagic/Iso180006b$TagData</java-name>
			[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
			public unsafe TagData (string sEPC, string sCRC) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				if (Handle != global::System.IntPtr.Zero)
					return;

				const string __id = "(Ljava/lang/String;Ljava/lang/String;)V";
				var native_sEPC = global::Android.Runtime.JNIEnv.NewString (sEPC);
				var native_sCRC = global::Android.Runtime.JNIEnv.NewString (sCRC);
				try {
					var __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (native_sEPC);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_sCRC);
					var __r = _members.InstanceMethods.StartCreateInstance (__id, ((object) this).GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_sEPC);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_sCRC);
				}
			}

		}
	}

	/// <summary>
	/// Wraps any Java object implementing the TagFilter interface when no more specific managed
	/// wrapper applies. Its calls go through raw JNI on the object's concrete class instead of
	/// through _members.
	/// </summary>
	[global::Android.Runtime.Register ("com/thingmagic/TagFilter", DoNotGenerateAcw=true)]
	internal class ITagFilterInvoker : global::Java.Lang.Object, global::Com.Thingmagic.ITagFilter {
		/// <summary>
		/// A global reference to the wrapped object's concrete Java class, not the interface. It is
		/// used for method lookup and released in Dispose.
		/// </summary>
		IntPtr class_ref;

		/// <summary>
		/// The TagFilter interface class; Validate uses it to test handles.
		/// </summary>
		new static IntPtr java_class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Performance", "CA1854:Prefer the IDictionary.TryGetValue(TKey, out TValue) method", Justification = "Required to avoid NRE from interface pointer wrapper.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			// Returns the concrete class, unlike the other wrappers, which return their own bound
			// class.
			get { return class_ref; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Returns the existing managed peer for the handle, or a new wrapper for it.
		/// </summary>
		public static global::Com.Thingmagic.ITagFilter? GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (handle, transfer);
		}

		/// <summary>
		/// Runs before the base constructor takes the handle, so an object that does not implement
		/// TagFilter is rejected before the wrapper owns it; the message names the object's actual
		/// Java class.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (
						string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle),
							"com.thingmagic.TagFilter"));
			return handle;
		}

		/// <summary>
		/// Deletes the global class reference and zeroes the field, so a second Dispose does not
		/// delete it again; base disposal then releases the object handle.
		/// </summary>
		protected override void Dispose (bool disposing)
		{
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}
		/// <summary>
		/// GetObjectClass returns a local reference that is only valid in the current JNI frame, so
		/// it is promoted to a global reference kept for the wrapper's lifetime and the local
		/// reference is deleted.
		/// </summary>
		public ITagFilterInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		/// <summary>
		/// Same lazy delegate cache as in Select, used when Java calls matches on a managed
		/// implementation of the interface.
		/// </summary>
		static Delegate cb_matches_Lcom_thingmagic_TagData_;
		static Delegate GetMatches_Lcom_thingmagic_TagData_Handler ()
		{
			if (cb_matches_Lcom_thingmagic_TagData_ == null)
				cb_matches_Lcom_thingmagic_TagData_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_Matches_Lcom_thingmagic_TagData_);
			return cb_matches_Lcom_thingmagic_TagData_;
		}

		/// <summary>
		/// Wraps both references without taking ownership and calls Matches on the managed
		/// ITagFilter.
		/// </summary>
		static bool n_Matches_Lcom_thingmagic_TagData_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Thingmagic.ITagFilter __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Com.Thingmagic.TagData? p0 = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagData> (native_p0, JniHandleOwnership.DoNotTransfer);
			bool __ret = __this.Matches (p0);
			return __ret;
		}

		/// <summary>
		/// The method id is looked up once per instance from the concrete class and then reused; it
		/// stays valid because class_ref keeps that class loaded.
		/// </summary>
		IntPtr id_matches_Lcom_thingmagic_TagData_;
		public unsafe bool Matches (global::Com.Thingmagic.TagData? p0)
		{
			if (id_matches_Lcom_thingmagic_TagData_ == IntPtr.Zero)
				id_matches_Lcom_thingmagic_TagData_ = JNIEnv.GetMethodID (class_ref, "matches", "(Lcom/thingmagic/TagData;)Z");
			// CallBooleanMethod makes a virtual Java call with one argument; a null tag is passed
			// as a null reference.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
			var __rm = JNIEnv.CallBooleanMethod  (((global::Java.Lang.Object) this).Handle, id_matches_Lcom_thingmagic_TagData_, __args);
			return __rm;
		}

		/// <summary>
		/// Keyed on the interface name; used for java_class_ref and returned as JniPeerMembers.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/thingmagic/TagFilter", typeof (ITagFilterInvoker));
	}
}
