/*
 * Exposes three Java classes of a scanning library to C# through JNI, and every field read, method
 * call and constructor is forwarded through one per-type peer-member table keyed by
 * "name.signature" strings. ScanUtils reads a static table of int arrays and calls two string
 * methods on its Java class. ResultListenerBase works in both directions: managed overrides of its
 * six string callbacks and its JSON payload method are reached from Java through cached native
 * delegates, and its base methods call the Java implementations. ScanSession2 is built from a
 * Bundle and a string, then driven by result updates, reset, finish and a mode integer.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Scankit.Core
{
    /// <summary>
    /// Maps onto an existing Java class rather than producing a new one, because DoNotGenerateAcw
    /// is set, so the Java class named in the attribute must exist at run time.
    /// </summary>
    [global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/p/Gb", DoNotGenerateAcw=true)]
    public sealed class ScanUtils : global::Com.Galvorio.Torrelio.Scankit.Core.ScanFormats {


        /// <summary>
        /// Every get reads the Java static field "i" of type int[][] again through JNI and wraps
        /// the returned local reference, whose ownership passes to the wrapper, so repeated reads
        /// see any change made on the Java side.
        /// </summary>
        [global::Android.Runtime.Register ("i")]
        public static global::System.Collections.Generic.IList<int[]>? PatternTables {
            get {
                return global::Android.Runtime.JavaArray<int[]>.FromJniHandle (_members.StaticFields.GetObjectValue ("i.[[I").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
        }
        /// <summary>
        /// Raw JNI class handle for the Java class, taken from the same peer table as every call
        /// below.
        /// </summary>
        internal static IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The peer table the runtime uses for this type's field and method lookups; it must be
        /// this type's own table so that signatures resolve against the right Java class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Give the runtime the Java class and the managed type this wrapper stands for when it
        /// resolves method calls on the instance.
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
        /// Wraps a Java object that already exists; transfer says whether this wrapper takes over
        /// the given JNI reference or only borrows it.
        /// </summary>
        internal ScanUtils (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Creates a new Java object with its no-argument constructor and binds this wrapper to it.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe ScanUtils () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already present when the runtime builds this managed object for a Java
            // object created on the Java side, and creating a second Java object would break that
            // pairing.
            if (Handle != IntPtr.Zero)
                return;

            // Passing GetType() lets a managed subclass get an instance of its own Java class
            // instead of the base one.
            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            // The handle is attached before the Java constructor runs, so any callback the
            // constructor makes into managed code can already find this wrapper.
            SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Sends the string to the Java method a(String) and returns its boolean; the call goes
        /// through the Java object's own method lookup, not a managed override.
        /// </summary>
        [global::Android.Runtime.Register ("a", "(Ljava/lang/String;)Z", "")]
        unsafe bool ContainsFormatText (string? p0)
        {
            // The managed string becomes a JNI local reference that must be released, which the
            // finally block does even when the Java call throws.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                return _members.InstanceMethods.InvokeAbstractBooleanMethod ("a.(Ljava/lang/String;)Z", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }


        /// <summary>
        /// Static call to the Java method b(String), returning the Java string result converted to
        /// a managed string.
        /// </summary>
        [global::Android.Runtime.Register ("b", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string? GetFormatCountText (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.StaticMethods.InvokeObjectMethod ("b.(Ljava/lang/String;)Ljava/lang/String;", __args);
                // TransferLocalRef hands the returned local reference to the conversion, which
                // releases it, so no extra cleanup is needed for the result.
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Built once per type; the Java class name here must match the Register attribute above or
        /// every lookup fails.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/Gb", typeof (ScanUtils));
    }
}
namespace Com.Galvorio.Torrelio.Scankit.Core
{
    /// <summary>
    /// Abstract managed base for a Java class whose string callbacks a to f and JSON method a() can
    /// be overridden in C#; Java invokes the overrides through the static n_ bridge methods below.
    /// </summary>
    [global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/p/H", DoNotGenerateAcw=true)]
    public abstract class ResultListenerBase : global::Java.Lang.Object, global::Com.Galvorio.Torrelio.Scankit.Core.IJsonProvider {

        /// <summary>
        /// Subclasses return the JSON object handed to Java; the attribute names GetAHandler, which
        /// connects the Java method a() to the managed bridge n_A.
        /// </summary>
        [global::Android.Runtime.Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
        public abstract global::Org.Json.JSONObject? GetPayload ();


        
        internal static IntPtr class_ref {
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
        /// Used by the runtime when it wraps an existing Java object in a managed subclass;
        /// ownership of the reference follows transfer.
        /// </summary>
        protected ResultListenerBase (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Same creation steps as in ScanUtils: skip when a handle exists, create the Java object
        /// for the actual runtime type, then run the Java constructor.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "()V", "")]
        public unsafe ResultListenerBase () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
            SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
        }

        /// <summary>
        /// Cached bridge delegate for the Java callback a(String); it stays null until the runtime
        /// first asks for it.
        /// </summary>
        static Delegate? cb_a_Ljava_lang_String_;
#pragma warning disable 0169
        /// <summary>
        /// Builds the bridge delegate on first request and returns the same instance afterwards, so
        /// the delegate the native side holds stays referenced by this static field.
        /// </summary>
        static Delegate GetA_Ljava_lang_String_Handler ()
        {
            if (cb_a_Ljava_lang_String_ == null)
                cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_String_);
            return cb_a_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point from Java for a(String): native__this is the Java object and native_p0 the
        /// Java string, both borrowed from the caller.
        /// </summary>
        static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            // DoNotTransfer because the references belong to the Java caller, so the managed side
            // must not release them.
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            // Virtual call, so a subclass override of NotifyA runs; without an override the base
            // NotifyA forwards the call back to Java.
            __this.NotifyA (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Base behaviour calls the Java method a(String) on this object; overrides replace it, and
        /// Java reaches them through GetA_Ljava_lang_String_Handler.
        /// </summary>
        [global::Android.Runtime.Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyA (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The virtual-call helper chooses a non-virtual call when this object is a managed
                // subclass, so an override calling base.NotifyA reaches the Java implementation
                // instead of looping back into itself.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("a.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Same cache-and-bridge pattern as callback a, for the Java callback b(String) that is
        /// routed to NotifyB.
        /// </summary>
        static Delegate? cb_b_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetB_Ljava_lang_String_Handler ()
        {
            if (cb_b_Ljava_lang_String_ == null)
                cb_b_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_B_Ljava_lang_String_);
            return cb_b_Ljava_lang_String_;
        }

        static void n_B_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.NotifyB (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java method b(String); a managed override takes its place when Java invokes b
        /// on this object.
        /// </summary>
        [global::Android.Runtime.Register ("b", "(Ljava/lang/String;)V", "GetB_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyB (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("b.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cache for the bridge of the Java callback c(String), filled on first request.
        /// </summary>
        static Delegate? cb_c_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetC_Ljava_lang_String_Handler ()
        {
            if (cb_c_Ljava_lang_String_ == null)
                cb_c_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_C_Ljava_lang_String_);
            return cb_c_Ljava_lang_String_;
        }

        static void n_C_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.NotifyC (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java method c(String); its JNI signature keeps it apart from any other method
        /// named c on the Java class.
        /// </summary>
        [global::Android.Runtime.Register ("c", "(Ljava/lang/String;)V", "GetC_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyC (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("c.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cache for the bridge of the Java callback d(String), filled on first request.
        /// </summary>
        static Delegate? cb_d_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetD_Ljava_lang_String_Handler ()
        {
            if (cb_d_Ljava_lang_String_ == null)
                cb_d_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_D_Ljava_lang_String_);
            return cb_d_Ljava_lang_String_;
        }

        static void n_D_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.NotifyD (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java method d(String); overrides are reached through
        /// GetD_Ljava_lang_String_Handler.
        /// </summary>
        [global::Android.Runtime.Register ("d", "(Ljava/lang/String;)V", "GetD_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyD (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("d.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cache for the bridge of the Java callback e(String), filled on first request.
        /// </summary>
        static Delegate? cb_e_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetE_Ljava_lang_String_Handler ()
        {
            if (cb_e_Ljava_lang_String_ == null)
                cb_e_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_E_Ljava_lang_String_);
            return cb_e_Ljava_lang_String_;
        }

        static void n_E_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.NotifyE (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java method e(String); overrides are reached through
        /// GetE_Ljava_lang_String_Handler.
        /// </summary>
        [global::Android.Runtime.Register ("e", "(Ljava/lang/String;)V", "GetE_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyE (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("e.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cache for the bridge of the Java callback f(String), filled on first request.
        /// </summary>
        static Delegate? cb_f_Ljava_lang_String_;
#pragma warning disable 0169
        static Delegate GetF_Ljava_lang_String_Handler ()
        {
            if (cb_f_Ljava_lang_String_ == null)
                cb_f_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_F_Ljava_lang_String_);
            return cb_f_Ljava_lang_String_;
        }

        static void n_F_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
            string? p0 = global::Android.Runtime.JNIEnv.GetString (native_p0, global::Android.Runtime.JniHandleOwnership.DoNotTransfer);
            __this.NotifyF (p0);
        }
#pragma warning restore 0169

        /// <summary>
        /// Calls the Java method f(String); overrides are reached through
        /// GetF_Ljava_lang_String_Handler.
        /// </summary>
        [global::Android.Runtime.Register ("f", "(Ljava/lang/String;)V", "GetF_Ljava_lang_String_Handler")]
        public virtual unsafe void NotifyF (string? p0)
        {
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("f.(Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached bridge delegate for the Java method a() that returns a JSONObject, filled on
        /// first request by GetAHandler.
        /// </summary>
        static Delegate? cb_a;
#pragma warning disable 0169
        static Delegate GetAHandler ()
        {
            if (cb_a == null)
                cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_A);
            return cb_a;
        }

        /// <summary>
        /// Entry point from Java for a(): looks up the managed peer of the Java object, asks it for
        /// its payload and returns the payload as a JNI reference.
        /// </summary>
        static IntPtr n_A (IntPtr jnienv, IntPtr native__this)
        {
            // ToLocalJniHandle turns the managed JSONObject into a local reference that Java
            // receives as the method's return value.
            return global::Android.Runtime.JNIEnv.ToLocalJniHandle (global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.GetPayload ());
        }
#pragma warning restore 0169

        /// <summary>
        /// Peer table for the abstract base; the invoker below keeps its own table bound to the
        /// same Java class.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/H", typeof (ResultListenerBase));
    }

    /// <summary>
    /// Concrete wrapper the runtime can use when Java hands over an object of this Java class that
    /// has no managed subclass, so GetPayload goes straight to Java.
    /// </summary>
    [global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/p/H", DoNotGenerateAcw=true)]
    internal class ResultListenerBaseInvoker : global::Com.Galvorio.Torrelio.Scankit.Core.ResultListenerBase {

        public ResultListenerBaseInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Calls the Java method a() on the wrapped object and wraps the JSONObject it returns.
        /// </summary>
        [global::Android.Runtime.Register ("a", "()Lorg/json/JSONObject;", "GetAHandler")]
        public override unsafe global::Org.Json.JSONObject? GetPayload ()
        {
            var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod ("a.()Lorg/json/JSONObject;", this, null);
            // The wrapper takes ownership of the returned local reference.
            return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
        }

        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/H", typeof (ResultListenerBaseInvoker));
    }
}
namespace Com.Galvorio.Torrelio.Scankit.Core
{
    /// <summary>
    /// Wraps a Java session object that is built from a Bundle and a string, takes arrays of scan
    /// results and is driven by reset, finish and mode calls.
    /// </summary>
    [global::Android.Runtime.Register ("com/galvorio/torrelio/scankit/p/Hc", DoNotGenerateAcw=true)]
    public sealed class ScanSession2 : global::Java.Lang.Object {

        /// <summary>
        /// Reads and writes the Java instance field "i" of type String on this object; each access
        /// goes through JNI, so no value is held on the managed side.
        /// </summary>
        [global::Android.Runtime.Register ("i")]
        string? PrimaryText {
            get {
                const string __id = "i.Ljava/lang/String;";

                var __rm = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            // The new string is passed as a temporary local reference; once the Java field holds
            // it, the local reference is deleted in the finally block.
            set {
                const string __id = "i.Ljava/lang/String;";
            IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
            try {
                _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            }
            }
        }

        /// <summary>
        /// Same pattern as PrimaryText for the Java instance field "j" of type String.
        /// </summary>
        [global::Android.Runtime.Register ("j")]
        string? SecondaryText {
            get {
                const string __id = "j.Ljava/lang/String;";

                var __rm = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "j.Ljava/lang/String;";
            IntPtr native_value = global::Android.Runtime.JNIEnv.NewString (value);
            try {
                _members.InstanceFields.SetValue (__id, this, new JniObjectReference (native_value));
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            }
            }
        }
        internal static IntPtr class_ref {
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
        /// Wraps a Java session that already exists, with reference ownership set by transfer.
        /// </summary>
        internal ScanSession2 (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Creates the Java session from a Bundle and a string with the (Bundle, String)
        /// constructor.
        /// </summary>
        [global::Android.Runtime.Register (".ctor", "(Landroid/os/Bundle;Ljava/lang/String;)V", "")]
        public unsafe ScanSession2 (global::Android.OS.Bundle? p0, string? p1) : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
        {
            if (Handle != IntPtr.Zero)
                return;

            IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null Bundle is sent as a zero handle, which Java receives as null.
                __args [0] = new JniArgumentValue ((p0 is null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
                __args [1] = new JniArgumentValue (native_p1);
                // The same argument array goes to both creation steps, because the Java
                // constructor only runs during FinishCreateInstance.
                var __r = _members.InstanceMethods.StartCreateInstance ("(Landroid/os/Bundle;Ljava/lang/String;)V", GetType (), __args);
                SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("(Landroid/os/Bundle;Ljava/lang/String;)V", this, __args);
            } finally {
                global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
                // Keeps the Bundle wrapper alive until the Java constructor has returned, so its
                // handle stays valid while Java still reads it.
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Passes an array of scan results to the Java method a(TorrelioScan[]) on this session.
        /// </summary>
        [global::Android.Runtime.Register ("a", "([Lcom/galvorio/torrelio/ml/scan/TorrelioScan;)V", "")]
        public unsafe void UpdateResults (global::Com.Galvorio.Torrelio.ML.Scan.TorrelioScan[]? p0)
        {
            // A new Java array is created with the elements of p0; Java works on this array and
            // not on the managed one.
            IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeAbstractVoidMethod ("a.([Lcom/galvorio/torrelio/ml/scan/TorrelioScan;)V", this, __args);
            } finally {
                        // Only a non-null p0 has a Java array to read back and release.
                        if (p0 != null) {
                            // Copies the Java array's elements back into p0, so any element the
                            // Java method replaced shows up in the caller's array.
                            global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
                            global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
                        }
                // Keeps p0 and the wrappers of its elements reachable until the Java call and the
                // copy-back have finished.
                global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Calls the Java method b() on this session with no arguments.
        /// </summary>
        [global::Android.Runtime.Register ("b", "()V", "")]
        public unsafe void Reset ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("b.()V", this, null);
        }

        /// <summary>
        /// Calls the Java method c(); JNI tells it apart from ApplyMode's c(int) by signature
        /// alone, so the signature strings must stay exact.
        /// </summary>
        [global::Android.Runtime.Register ("c", "()V", "")]
        public unsafe void Finish ()
        {
            _members.InstanceMethods.InvokeAbstractVoidMethod ("c.()V", this, null);
        }

        /// <summary>
        /// Passes p0 unchanged as a Java int to c(int).
        /// </summary>
        [global::Android.Runtime.Register ("c", "(I)V", "")]
        public unsafe void ApplyMode (int p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (p0);
            _members.InstanceMethods.InvokeAbstractVoidMethod ("c.(I)V", this, __args);
        }

        /// <summary>
        /// Per-type JNI lookup table used by the fields, the constructor and the four methods
        /// above.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/Hc", typeof (ScanSession2));
    }
}
