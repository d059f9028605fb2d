#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza {

	[global::Android.Runtime.Register ("com/garveza/SimpleReadPlan", DoNotGenerateAcw=true)]
	public class SimpleReadPlan : global::Com.Garveza.ReadPlan {
		internal new static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026", Justification = "Trimming does not have access to Android.Runtime.DynamicallyAccessedMemberTypes.PublicMethods")]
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
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Implementing Java.Interop.IJavaPeerable, which makes the JNI bindings work, also makes the trimmer aware we're implementing Type.GetType(string)!")]
		protected override global::System.Type ThresholdType {
			// Managed type recorded in the peer-member table. Together with ThresholdClass it
			// tells the base class which binding type this object belongs to.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference, for example one returned from a Java call, without
		/// running any Java constructor.
		/// </summary>
		protected SimpleReadPlan (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe SimpleReadPlan () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// This constructor takes no arguments, so the argument buffer passed below is null. A
			// nonzero handle still means the Java side already made this peer.
			if (Handle != IntPtr.Zero)
				return;
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		[global::Android.Runtime.Register (".ctor", "([I)V", "")]
		public unsafe SimpleReadPlan (int[]? ants) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// NewArray copies the managed antenna numbers into a new Java int array. For example,
			// {1, 2} becomes a two-element Java array that the constructor receives.
			IntPtr native_ants = global::Android.Runtime.JNIEnv.NewArray (ants);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_ants);
				var __r = _members.InstanceMethods.StartCreateInstance ("([I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([I)V", this, __args);
			} finally {
				// After the call, the Java array's contents are copied back into ants, so any
				// change the Java constructor made is visible to the caller; the local reference
				// is then freed. When ants is null, nothing was allocated and both steps are
				// skipped.
				if (ants != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_ants, ants);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ants);
				}
				GC.KeepAlive (ants);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([ILcom/garveza/TagProtocol$TagProtocolE;)V", "")]
		public unsafe SimpleReadPlan (int[]? ants, global::Com.Garveza.TagProtocol.TagProtocolE? tp) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_ants = global::Android.Runtime.JNIEnv.NewArray (ants);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_ants);
				// A null protocol is passed as a Java null rather than as a wrapper handle.
				__args [1] = new JniArgumentValue (tp == null ? IntPtr.Zero : ((global::Java.Lang.Object) tp).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;)V", this, __args);
			} finally {
				if (ants != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_ants, ants);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ants);
				}
				GC.KeepAlive (ants);
				GC.KeepAlive (tp);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;Lcom/garveza/TagOp;I)V", "")]
		public unsafe SimpleReadPlan (int[] antennaList, global::Com.Garveza.TagProtocol.TagProtocolE? protocol, global::Com.Garveza.ITagFilter? filter, global::Com.Garveza.TagOp? op, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_antennaList = global::Android.Runtime.JNIEnv.NewArray (antennaList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [5];
				__args [0] = new JniArgumentValue (native_antennaList);
				__args [1] = new JniArgumentValue (protocol == null ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [2] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				__args [3] = new JniArgumentValue (op == null ? IntPtr.Zero : ((global::Java.Lang.Object) op).Handle);
				// The buffer must follow the order of the signature string: array, protocol,
				// filter, operation, then the int weight. Any other order would hand values to the
				// wrong Java parameters.
				__args [4] = new JniArgumentValue (weight);
				var __r = _members.InstanceMethods.StartCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;Lcom/garveza/TagOp;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;Lcom/garveza/TagOp;I)V", this, __args);
			} finally {
				if (antennaList != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_antennaList, antennaList);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_antennaList);
				}
				// Each wrapper whose handle went into the buffer is kept alive until after the
				// Java call and the array copy-back have finished.
				GC.KeepAlive (antennaList);
				GC.KeepAlive (protocol);
				GC.KeepAlive (filter);
				GC.KeepAlive (op);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;I)V", "")]
		public unsafe SimpleReadPlan (int[] antennaList, global::Com.Garveza.TagProtocol.TagProtocolE? protocol, global::Com.Garveza.ITagFilter? filter, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_antennaList = global::Android.Runtime.JNIEnv.NewArray (antennaList);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_antennaList);
				__args [1] = new JniArgumentValue (protocol == null ? IntPtr.Zero : ((global::Java.Lang.Object) protocol).Handle);
				__args [2] = new JniArgumentValue (filter == null ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
				// Same layout as the five-argument form without the operation slot, so weight
				// moves to index 3.
				__args [3] = new JniArgumentValue (weight);
				var __r = _members.InstanceMethods.StartCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;Lcom/garveza/TagFilter;I)V", this, __args);
			} finally {
				if (antennaList != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_antennaList, antennaList);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_antennaList);
				}
				GC.KeepAlive (antennaList);
				GC.KeepAlive (protocol);
				GC.KeepAlive (filter);
			}
		}

		[global::Android.Runtime.Register (".ctor", "([ILcom/garveza/TagProtocol$TagProtocolE;I)V", "")]
		public unsafe SimpleReadPlan (int[]? ants, global::Com.Garveza.TagProtocol.TagProtocolE? tp, int weight) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_ants = global::Android.Runtime.JNIEnv.NewArray (ants);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue (native_ants);
				__args [1] = new JniArgumentValue (tp == null ? IntPtr.Zero : ((global::Java.Lang.Object) tp).Handle);
				// weight travels as a plain JNI int and needs no cleanup in the finally block.
				__args [2] = new JniArgumentValue (weight);
				var __r = _members.InstanceMethods.StartCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;I)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("([ILcom/garveza/TagProtocol$TagProtocolE;I)V", this, __args);
			} finally {
				if (ants != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_ants, ants);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_ants);
				}
				GC.KeepAlive (ants);
				GC.KeepAlive (tp);
			}
		}

		/// <summary>
		/// Handler delegate for Ants. GetAntsHandler creates it on first request and returns the
		/// same instance afterward.
		/// </summary>
		static Delegate? cb_Ants;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Ants. The runtime asks for it when a managed subclass
		/// overrides Ants and the Java method has to be routed into managed code.
		/// </summary>
		static Delegate GetAntsHandler ()
		{
			if (cb_Ants == null)
				cb_Ants = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_Ants);
			return cb_Ants;
		}

		static IntPtr n_Ants (IntPtr jnienv, IntPtr native__this)
		{
			// Looks up the managed peer for the Java this reference without taking ownership,
			// because that reference belongs to the calling Java frame.
			global::Com.Garveza.SimpleReadPlan __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.SimpleReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The managed result is copied into a new Java int array, and its local reference is
			// returned to Java.
			return global::Android.Runtime.JNIEnv.NewArray (__this.Ants ());
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Interface type is preserved in Register attribute")]
		[global::Android.Runtime.Register ("Ants", "()[I", "GetAntsHandler")]
		public virtual unsafe int[] Ants ()
		{
			// InvokeVirtualObjectMethod compares the runtime type with the peer type. It makes a
			// virtual Java call for a plain instance and a nonvirtual call for a managed subclass,
			// so an override that calls base.Ants() reaches the Java method instead of itself.
			// GetArray then copies the returned Java array into an int[] and releases the local
			// reference.
			return (int[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeVirtualObjectMethod ("Ants.()[I", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (int));
		}

		static Delegate? cb_TF;
#pragma warning disable 0169
		static Delegate GetTFHandler ()
		{
			if (cb_TF == null)
				cb_TF = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TF);
			return cb_TF;
		}

		static IntPtr n_TF (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.SimpleReadPlan __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.SimpleReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// ToLocalJniHandle turns the managed filter, or null, into a local reference that Java
			// can use as the return value.
			return JNIEnv.ToLocalJniHandle (__this.TF ());
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Interface type is preserved in Register attribute")]
		[global::Android.Runtime.Register ("TF", "()Lcom/garveza/TagFilter;", "GetTFHandler")]
		public virtual unsafe global::Com.Garveza.ITagFilter? TF ()
		{
			// GetObject takes ownership of the returned local reference and yields a managed
			// wrapper, or null when Java returned null.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.ITagFilter> (_members.InstanceMethods.InvokeVirtualObjectMethod ("TF.()Lcom/garveza/TagFilter;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_TOP;
#pragma warning disable 0169
		static Delegate GetTOPHandler ()
		{
			if (cb_TOP == null)
				cb_TOP = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TOP);
			return cb_TOP;
		}

		static IntPtr n_TOP (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.SimpleReadPlan __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.SimpleReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// The operation returned by managed code, possibly from an override, goes back to Java
			// as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this.TOP ());
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Interface type is preserved in Register attribute")]
		[global::Android.Runtime.Register ("TOP", "()Lcom/garveza/TagOp;", "GetTOPHandler")]
		public virtual unsafe global::Com.Garveza.TagOp? TOP ()
		{
			// Same pattern as TF: the Java result is wrapped, its local reference is released, and
			// null passes through unchanged.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagOp> (_members.InstanceMethods.InvokeVirtualObjectMethod ("TOP.()Lcom/garveza/TagOp;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate? cb_TagProtocol;
#pragma warning disable 0169
		static Delegate GetTagProtocolHandler ()
		{
			if (cb_TagProtocol == null)
				cb_TagProtocol = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_TagProtocol);
			return cb_TagProtocol;
		}

		static IntPtr n_TagProtocol (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Garveza.SimpleReadPlan __this = global::Java.Lang.Object.GetObject<global::Com.Garveza.SimpleReadPlan> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// A null protocol from a managed override reaches Java as a null reference.
			return JNIEnv.ToLocalJniHandle (__this.TagProtocol ());
		}
#pragma warning restore 0169

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2072", Justification = "Interface type is preserved in Register attribute")]
		[global::Android.Runtime.Register ("TagProtocol", "()Lcom/garveza/TagProtocol$TagProtocolE;", "GetTagProtocolHandler")]
		public virtual unsafe global::Com.Garveza.TagProtocol.TagProtocolE? TagProtocol ()
		{
			// Protocol values come back as wrappers of Java objects, so a null Java result gives a
			// null protocol.
			return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagProtocol.TagProtocolE> (_members.InstanceMethods.InvokeVirtualObjectMethod ("TagProtocol.()Lcom/garveza/TagProtocol$TagProtocolE;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// A single table shared by all instances. It binds the Java class name to this managed
		/// type and resolves the methods named by the signature strings above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/garveza/SimpleReadPlan", typeof (SimpleReadPlan));
	}
}
