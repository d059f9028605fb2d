/*
 * Exposes a Java class, registered under the JNI name given in the Register attribute, as a
 * managed peer, so C# code can read and write its fields and call its methods. Every member goes
 * through the single static _members table. That table finds each Java field or method by its name
 * plus JNI signature and runs the access on this instance's handle. Outgoing calls turn managed
 * strings into JNI local references and free them in finally blocks, and references that come back
 * are taken with TransferLocalRef so the conversion frees them. For each virtual method, a lazily
 * cached delegate and a static n_ callback route Java calls to managed overrides.
 */
using Android.Runtime;
using Java.Interop;

using System;
using System.ComponentModel;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
	[global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/p/E", DoNotGenerateAcw=true)]
	public partial class EObject : global::Java.Lang.Object
	{
		/// <summary>
		/// Binds the Java boolean field p. The key "p.Z" pairs the field name with the JNI type
		/// code Z for boolean. Both accessors read or write the live Java field on every access,
		/// and nothing is cached on the managed side.
		/// </summary>
		[global::Android.Runtime.Register ("p")]
		public bool IsEnabled {
			// A get that runs after another thread writes the field sees the new value at once,
			// because no managed copy exists.
			get { return _members.InstanceFields.GetBooleanValue ("p.Z", this); }
			set { _members.InstanceFields.SetValue ("p.Z", this, value); }
		}

		/// <summary>
		/// Binds the Java String field q. Each get copies the current Java string into a new
		/// managed string, so repeated reads allocate again and changes to the returned string
		/// never reach Java.
		/// </summary>
		[global::Android.Runtime.Register ("q")]
		public string FirstLabel {
			// GetObjectValue returns a local reference. Passing TransferLocalRef lets GetString
			// delete that reference after it copies the characters, so repeated reads do not pile
			// up local references.
			get { return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("q.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				// The setter builds a temporary Java string and stores it into the field. It then
				// deletes the temporary local reference in finally. The field keeps the string
				// alive on the Java side, and the delete still runs if SetValue throws.
				IntPtr jnistr = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("q.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (jnistr));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnistr);
				}
			}
		}

		/// <summary>
		/// Binds the Java String field r in the same way as FirstLabel. Reads copy into a fresh
		/// managed string, and writes pass through a temporary local reference.
		/// </summary>
		[global::Android.Runtime.Register ("r")]
		public string SecondLabel {
			get { return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("r.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef); }
			set {
				IntPtr jnistr = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("r.Ljava/lang/String;", this, new global::Java.Interop.JniObjectReference (jnistr));
				} finally {
					// Deleting here keeps the setter from using up local-reference slots when it
					// is called many times before control goes back to Java.
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnistr);
				}
			}
		}

		/// <summary>
		/// Raw JNI class handle of the bound Java class, for other code in this assembly; "new"
		/// hides the inherited member with the same name. It is read from _members, which the
		/// static initializer sets up before any member of the class can run.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands this class's member table to the base Java.Lang.Object, so the base's lookups
			// go against this Java class.
			get { return _members; }
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Tells the base class which Java class this binding stands for, taken from the same
			// member table as class_ref.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[EditorBrowsable (EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Managed counterpart of ThresholdClass: the managed type registered alongside the
			// Java class in _members.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps a Java object that already exists, and no Java constructor runs. transfer says
		/// whether this wrapper takes over the given reference or leaves it with the caller.
		/// </summary>
		protected EObject (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Creates a new Java instance through its no-argument constructor. The base call starts
		/// with no handle. If a handle is already set when this body runs, a peer already exists,
		/// and the body returns so a second Java object is not made.
		/// </summary>
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe EObject () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			// Passing GetType() instead of typeof(EObject) lets a managed subclass create the Java
			// class registered for that subclass. The handle must be set before
			// FinishCreateInstance runs the Java constructor on it, so these three steps have to
			// stay in this order.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Holds the delegate that Java calls for the no-argument method a. It starts null and
		/// GetAHandler builds it on first request.
		/// </summary>
		static Delegate cb_a;
		#pragma warning disable 0169
		/// <summary>
		/// Named as the third argument of the Register attribute on ReadFirst, so the runtime calls
		/// it when it links the Java method to managed code. The null check builds the delegate
		/// once and returns the cached one after that.
		/// </summary>
		static Delegate GetAHandler ()
		{
			if (cb_a == null)
				cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
			return cb_a;
		}

		/// <summary>
		/// Entry point for Java calls to method a. It finds the managed peer without taking
		/// ownership of the caller's reference and calls the virtual ReadFirst, so a subclass
		/// override runs. It returns the result as a new local string reference that Java then
		/// owns.
		/// </summary>
		static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadFirst ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method a with signature ()Ljava/lang/String; and copies the result into a
		/// managed string. TransferLocalRef frees the returned local reference after the copy, and
		/// the empty finally has no work to do.
		/// </summary>
		[global::Android.Runtime.Register ("a", "()Ljava/lang/String;", "GetAHandler")]
		public virtual unsafe string ReadFirst ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("a.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Callback cache for the Context overload of a. It is kept apart from cb_a because a Java
		/// method with one Context argument is a different method from the no-argument one.
		/// </summary>
		static Delegate cb_a_Landroid_content_Context_;
		#pragma warning disable 0169
		static Delegate GetA_Landroid_content_Context_Handler ()
		{
			if (cb_a_Landroid_content_Context_ == null)
				cb_a_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Landroid_content_Context_);
			return cb_a_Landroid_content_Context_;
		}

		/// <summary>
		/// Java-to-managed path for a(Context). The receiver and the Context argument are both
		/// looked up as managed wrappers with DoNotTransfer, because the references belong to the
		/// JNI call frame. Then the virtual ApplyFirst(Context) runs.
		/// </summary>
		static void n_A_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Android.Content.Context p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyFirst (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method a(Context) on this instance. This overload and ApplyFirst(string)
		/// share the Java name a and differ only in the JNI signature string used for the lookup.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Landroid/content/Context;)V", "GetA_Landroid_content_Context_Handler")]
		public virtual unsafe void ApplyFirst (global::Android.Content.Context p0)
		{
			try {
				// One-slot argument array on the stack, sized for the single parameter. It lives
				// only for this call.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null Context is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Landroid/content/Context;)V", this, __args);
			} finally {
				// Keeps p0's wrapper reachable until the Java call returns, so a collection cannot
				// release its handle while Java is still using it.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Delegate cache for the callback of a(String), the third Java method named a that this
		/// class binds.
		/// </summary>
		static Delegate cb_a_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetA_Ljava_lang_String_Handler ()
		{
			if (cb_a_Ljava_lang_String_ == null)
				cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_String_);
			return cb_a_Ljava_lang_String_;
		}

		/// <summary>
		/// Copies the incoming Java string into a managed string without freeing the caller's
		/// reference, then dispatches to the virtual ApplyFirst(string).
		/// </summary>
		static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyFirst (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends a managed string to Java method a(String). The string is copied into a new Java
		/// local reference before the call. That reference is deleted in finally after Java
		/// returns, whether or not the call throws.
		/// </summary>
		[global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyFirst (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Callback cache for Java method b with no arguments. Each letter from b to m pairs a
		/// no-argument Java method with a one-String void method of the same name, and each pair is
		/// wired the same way as a.
		/// </summary>
		static Delegate cb_b;
		#pragma warning disable 0169
		static Delegate GetBHandler ()
		{
			if (cb_b == null)
				cb_b = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_B);
			return cb_b;
		}

		/// <summary>
		/// Sends ReadSecond's result back to Java as a new local string reference, which Java then
		/// releases.
		/// </summary>
		static IntPtr n_B (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadSecond ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method b() and copies the returned string. A Read and Apply method with the
		/// same ordinal word bind the same Java name, here b.
		/// </summary>
		[global::Android.Runtime.Register ("b", "()Ljava/lang/String;", "GetBHandler")]
		public virtual unsafe string ReadSecond ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("b.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_b_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetB_Ljava_lang_String_Handler ()
		{
			if (cb_b_Ljava_lang_String_ == null)
				cb_b_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_B_Ljava_lang_String_);
			return cb_b_Ljava_lang_String_;
		}

		/// <summary>
		/// Java-side call to b(String) lands here and reaches ApplySecond through virtual dispatch,
		/// so an override sees it.
		/// </summary>
		static void n_B_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplySecond (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the managed string to Java b(String). The temporary reference is deleted only
		/// after the call returns.
		/// </summary>
		[global::Android.Runtime.Register ("b", "(Ljava/lang/String;)V", "GetB_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplySecond (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("b.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_c;
		#pragma warning disable 0169
		static Delegate GetCHandler ()
		{
			if (cb_c == null)
				cb_c = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_C);
			return cb_c;
		}

		/// <summary>
		/// Example: a subclass that overrides ReadThird has its override run both when C# calls
		/// ReadThird and when Java calls c() through this callback.
		/// </summary>
		static IntPtr n_C (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadThird ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method c() and returns a managed copy of its string result.
		/// </summary>
		[global::Android.Runtime.Register ("c", "()Ljava/lang/String;", "GetCHandler")]
		public virtual unsafe string ReadThird ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("c.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_c_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetC_Ljava_lang_String_Handler ()
		{
			if (cb_c_Ljava_lang_String_ == null)
				cb_c_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_C_Ljava_lang_String_);
			return cb_c_Ljava_lang_String_;
		}

		static void n_C_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyThird (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string to Java c(String) through a one-slot argument array. The local
		/// reference is released in finally.
		/// </summary>
		[global::Android.Runtime.Register ("c", "(Ljava/lang/String;)V", "GetC_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyThird (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("c.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_d;
		#pragma warning disable 0169
		static Delegate GetDHandler ()
		{
			if (cb_d == null)
				cb_d = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_D);
			return cb_d;
		}

		/// <summary>
		/// Same callback form for Java method d(): peer lookup without ownership, virtual call, and
		/// a new local string reference returned.
		/// </summary>
		static IntPtr n_D (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadFourth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method d() and copies the returned string, freeing the local reference it
		/// came in.
		/// </summary>
		[global::Android.Runtime.Register ("d", "()Ljava/lang/String;", "GetDHandler")]
		public virtual unsafe string ReadFourth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("d.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_d_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetD_Ljava_lang_String_Handler ()
		{
			if (cb_d_Ljava_lang_String_ == null)
				cb_d_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_D_Ljava_lang_String_);
			return cb_d_Ljava_lang_String_;
		}

		static void n_D_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyFourth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the string to Java d(String). The temporary Java string lives only until the call
		/// returns.
		/// </summary>
		[global::Android.Runtime.Register ("d", "(Ljava/lang/String;)V", "GetD_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyFourth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("d.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_e;
		#pragma warning disable 0169
		static Delegate GetEHandler ()
		{
			if (cb_e == null)
				cb_e = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_E);
			return cb_e;
		}

		/// <summary>
		/// Java calls to e() arrive here and return ReadFifth's result as a new Java string.
		/// </summary>
		static IntPtr n_E (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadFifth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method e() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("e", "()Ljava/lang/String;", "GetEHandler")]
		public virtual unsafe string ReadFifth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("e.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_e_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetE_Ljava_lang_String_Handler ()
		{
			if (cb_e_Ljava_lang_String_ == null)
				cb_e_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_E_Ljava_lang_String_);
			return cb_e_Ljava_lang_String_;
		}

		static void n_E_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyFifth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string to Java e(String), with the same create, call and delete order as the
		/// other one-String methods.
		/// </summary>
		[global::Android.Runtime.Register ("e", "(Ljava/lang/String;)V", "GetE_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyFifth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("e.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_f;
		#pragma warning disable 0169
		static Delegate GetFHandler ()
		{
			if (cb_f == null)
				cb_f = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_F);
			return cb_f;
		}

		/// <summary>
		/// Callback for Java f(). An override of ReadSixth decides what Java receives.
		/// </summary>
		static IntPtr n_F (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadSixth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method f() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("f", "()Ljava/lang/String;", "GetFHandler")]
		public virtual unsafe string ReadSixth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("f.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_f_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetF_Ljava_lang_String_Handler ()
		{
			if (cb_f_Ljava_lang_String_ == null)
				cb_f_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_F_Ljava_lang_String_);
			return cb_f_Ljava_lang_String_;
		}

		static void n_F_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplySixth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the string to Java f(String) and deletes the temporary reference afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("f", "(Ljava/lang/String;)V", "GetF_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplySixth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("f.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_g;
		#pragma warning disable 0169
		static Delegate GetGHandler ()
		{
			if (cb_g == null)
				cb_g = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_G);
			return cb_g;
		}

		/// <summary>
		/// Unlike the string readers, the result here is a Context wrapper. ToLocalJniHandle
		/// returns a new local reference to the wrapped Java object instead of building a string.
		/// </summary>
		static IntPtr n_G (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.ReadSeventh ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java g() and maps the returned Context reference to a managed wrapper.
		/// TransferLocalRef gives that local reference to the lookup to release.
		/// </summary>
		[global::Android.Runtime.Register ("g", "()Landroid/content/Context;", "GetGHandler")]
		public virtual unsafe global::Android.Content.Context ReadSeventh ()
		{
			try {
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (_members.InstanceMethods.InvokeVirtualObjectMethod ("g.()Landroid/content/Context;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_g_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetG_Ljava_lang_String_Handler ()
		{
			if (cb_g_Ljava_lang_String_ == null)
				cb_g_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_G_Ljava_lang_String_);
			return cb_g_Ljava_lang_String_;
		}

		static void n_G_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplySeventh (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// The one-String partner of g takes a string, not a Context, even though g() returns a
		/// Context.
		/// </summary>
		[global::Android.Runtime.Register ("g", "(Ljava/lang/String;)V", "GetG_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplySeventh (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("g.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_h;
		#pragma warning disable 0169
		/// <summary>
		/// Uses the _JniMarshal_PP_I delegate shape because h() returns a Java int. An int crosses
		/// JNI as a plain value, so there is no reference to manage.
		/// </summary>
		static Delegate GetHHandler ()
		{
			if (cb_h == null)
				cb_h = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_H);
			return cb_h;
		}

		/// <summary>
		/// The int result goes straight back to Java without conversion.
		/// </summary>
		static int n_H (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReadEighth ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Returns Java h()'s int unchanged. No conversion or reference release is needed, so the
		/// empty finally does nothing.
		/// </summary>
		[global::Android.Runtime.Register ("h", "()I", "GetHHandler")]
		public virtual unsafe int ReadEighth ()
		{
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("h.()I", this, null);
			} finally {
			}
		}

		static Delegate cb_h_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetH_Ljava_lang_String_Handler ()
		{
			if (cb_h_Ljava_lang_String_ == null)
				cb_h_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_H_Ljava_lang_String_);
			return cb_h_Ljava_lang_String_;
		}

		static void n_H_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyEighth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string to Java h(String). This is the only direction in which h carries a
		/// string.
		/// </summary>
		[global::Android.Runtime.Register ("h", "(Ljava/lang/String;)V", "GetH_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyEighth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("h.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_i;
		#pragma warning disable 0169
		static Delegate GetIHandler ()
		{
			if (cb_i == null)
				cb_i = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_I);
			return cb_i;
		}

		/// <summary>
		/// int-returning callback for Java i(), built the same way as the one for h.
		/// </summary>
		static int n_I (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return __this.ReadNinth ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method i() and returns its int result as is.
		/// </summary>
		[global::Android.Runtime.Register ("i", "()I", "GetIHandler")]
		public virtual unsafe int ReadNinth ()
		{
			try {
				return _members.InstanceMethods.InvokeVirtualInt32Method ("i.()I", this, null);
			} finally {
			}
		}

		static Delegate cb_i_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetI_Ljava_lang_String_Handler ()
		{
			if (cb_i_Ljava_lang_String_ == null)
				cb_i_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_I_Ljava_lang_String_);
			return cb_i_Ljava_lang_String_;
		}

		static void n_I_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyNinth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the string to Java i(String) and frees the temporary reference in finally.
		/// </summary>
		[global::Android.Runtime.Register ("i", "(Ljava/lang/String;)V", "GetI_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyNinth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("i.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_j;
		#pragma warning disable 0169
		static Delegate GetJHandler ()
		{
			if (cb_j == null)
				cb_j = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_J);
			return cb_j;
		}

		/// <summary>
		/// Callback for Java j(). It returns ReadTenth's result as a new local string reference.
		/// </summary>
		static IntPtr n_J (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadTenth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method j() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("j", "()Ljava/lang/String;", "GetJHandler")]
		public virtual unsafe string ReadTenth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("j.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_j_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetJ_Ljava_lang_String_Handler ()
		{
			if (cb_j_Ljava_lang_String_ == null)
				cb_j_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_J_Ljava_lang_String_);
			return cb_j_Ljava_lang_String_;
		}

		static void n_J_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyTenth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string to Java j(String) and deletes the temporary local reference after the
		/// call.
		/// </summary>
		[global::Android.Runtime.Register ("j", "(Ljava/lang/String;)V", "GetJ_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyTenth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("j.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_k;
		#pragma warning disable 0169
		static Delegate GetKHandler ()
		{
			if (cb_k == null)
				cb_k = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_K);
			return cb_k;
		}

		/// <summary>
		/// Callback for Java k(). Overrides of ReadEleventh are reached through the virtual call.
		/// </summary>
		static IntPtr n_K (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadEleventh ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method k() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("k", "()Ljava/lang/String;", "GetKHandler")]
		public virtual unsafe string ReadEleventh ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("k.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_k_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetK_Ljava_lang_String_Handler ()
		{
			if (cb_k_Ljava_lang_String_ == null)
				cb_k_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_K_Ljava_lang_String_);
			return cb_k_Ljava_lang_String_;
		}

		static void n_K_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyEleventh (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the string to Java k(String). The reference is freed even if the Java call throws.
		/// </summary>
		[global::Android.Runtime.Register ("k", "(Ljava/lang/String;)V", "GetK_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyEleventh (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("k.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_l;
		#pragma warning disable 0169
		static Delegate GetLHandler ()
		{
			if (cb_l == null)
				cb_l = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_L);
			return cb_l;
		}

		/// <summary>
		/// Callback for Java l(). It wraps ReadTwelfth's string in a new Java string for the
		/// caller.
		/// </summary>
		static IntPtr n_L (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadTwelfth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method l() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("l", "()Ljava/lang/String;", "GetLHandler")]
		public virtual unsafe string ReadTwelfth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("l.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_l_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetL_Ljava_lang_String_Handler ()
		{
			if (cb_l_Ljava_lang_String_ == null)
				cb_l_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_L_Ljava_lang_String_);
			return cb_l_Ljava_lang_String_;
		}

		static void n_L_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyTwelfth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Passes the string to Java l(String) with the same create, call and delete order.
		/// </summary>
		[global::Android.Runtime.Register ("l", "(Ljava/lang/String;)V", "GetL_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyTwelfth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("l.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_m;
		#pragma warning disable 0169
		static Delegate GetMHandler ()
		{
			if (cb_m == null)
				cb_m = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_M);
			return cb_m;
		}

		/// <summary>
		/// Callback for Java m(), the last letter that has both a read and a one-String method.
		/// </summary>
		static IntPtr n_M (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadThirteenth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Calls Java method m() and copies its string result.
		/// </summary>
		[global::Android.Runtime.Register ("m", "()Ljava/lang/String;", "GetMHandler")]
		public virtual unsafe string ReadThirteenth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("m.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_m_Ljava_lang_String_;
		#pragma warning disable 0169
		static Delegate GetM_Ljava_lang_String_Handler ()
		{
			if (cb_m_Ljava_lang_String_ == null)
				cb_m_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_M_Ljava_lang_String_);
			return cb_m_Ljava_lang_String_;
		}

		static void n_M_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.ApplyThirteenth (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Sends the string to Java m(String) and deletes the temporary reference afterwards.
		/// </summary>
		[global::Android.Runtime.Register ("m", "(Ljava/lang/String;)V", "GetM_Ljava_lang_String_Handler")]
		public virtual unsafe void ApplyThirteenth (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("m.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		static Delegate cb_n;
		#pragma warning disable 0169
		static Delegate GetNHandler ()
		{
			if (cb_n == null)
				cb_n = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_N);
			return cb_n;
		}

		static IntPtr n_N (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadFourteenth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Binds Java method n(). This class binds no one-String method n, so only the read
		/// direction exists here.
		/// </summary>
		[global::Android.Runtime.Register ("n", "()Ljava/lang/String;", "GetNHandler")]
		public virtual unsafe string ReadFourteenth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("n.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		static Delegate cb_o;
		#pragma warning disable 0169
		static Delegate GetOHandler ()
		{
			if (cb_o == null)
				cb_o = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_O);
			return cb_o;
		}

		static IntPtr n_O (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Galvorio.Torrelio.Scankit.Core.EObject __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.EObject> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewString (__this.ReadFifteenth ());
		}
#pragma warning restore 0169

		/// <summary>
		/// Same read-only form for Java method o(), the last method this class binds.
		/// </summary>
		[global::Android.Runtime.Register ("o", "()Ljava/lang/String;", "GetOHandler")]
		public virtual unsafe string ReadFifteenth ()
		{
			try {
				return JNIEnv.GetString (_members.InstanceMethods.InvokeVirtualObjectMethod ("o.()Ljava/lang/String;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		/// <summary>
		/// Member table shared by every member above. It is keyed by the Java class name and the
		/// managed type, and each access finds its field or method by its "name.signature" string.
		/// Because it is static and readonly, all instances share one set of lookups.
		/// </summary>
		static readonly JniPeerMembers _members =  new XAPeerMembers ("com/galvorio/torrelio/scankit/p/E", typeof (EObject));
	}
}
