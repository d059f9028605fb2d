/*
 * Exposes the methods of a Java class to managed code as virtual C# methods, and lets managed
 * subclasses override them so that Java calls reach the override. Calls run two ways: a public
 * method finds a Java method by its name-plus-signature key in the shared _members cache and
 * invokes it on this object's handle, while the matching static n_ callback turns Java arguments
 * into managed values, calls that same public method on the managed peer and turns the result
 * back. The Get...Handler methods give those callbacks to the runtime on request and keep each
 * delegate in a static field so it is built once. Twenty no-argument methods return strings,
 * fifteen take a string and return nothing, four take a string and return another instance of this
 * bridge, and one returns a boolean. Every public call needs a live Handle, so an instance must
 * come from one of the constructors or from the runtime wrapping an existing Java object.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;

namespace Com.Galvorio.Torrelio.Scankit.Core {
    /// <summary>
    /// Binds this managed type to the Java class com/galvorio/torrelio/scankit/p/Ma. DoNotGenerateAcw=true
    /// means no Java callable wrapper is emitted for this class, because the Java class already
    /// exists in the library. Each Register string below must match a real Java member name and JNI
    /// signature exactly. A mismatch only fails at run time, when the method lookup happens.
    /// </summary>
    [global::Android.Runtime.Register("com/galvorio/torrelio/scankit/p/Ma", DoNotGenerateAcw=true)]
    public class StringBridge : global::Java.Lang.Object {
        /// <summary>
        /// Shared by every instance and every method below. It resolves the Java class once and
        /// caches each method ID under its key string, so repeated calls skip the JNI lookup. For
        /// example, "a.()Ljava/lang/String;" reads as name a, an empty parameter list and a
        /// java.lang.String result. The typeof argument ties the Java class to this managed type
        /// when peers are created.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/Ma", typeof (StringBridge));

        /// <summary>
        /// Raw JNI handle of the Java class as resolved by _members. The new modifier hides the
        /// base member of the same name, so code that reads StringBridge.class_ref gets this class
        /// and not java.lang.Object.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// The base Java.Lang.Object reads this to find the class and method caches for the
        /// object's type. Returning the static _members means all instances, and any subclass that
        /// does not override it, share one cache.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2072:Target method return value does not satisfy 'DynamicallyAccessedMembersAttribute' requirements because the field or parameter can be assigned with value which cannot be statically discovered.", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get {return _members;}
        }

        /// <summary>
        /// The runtime compares an object's managed type with ThresholdType and, where they differ,
        /// can call the Java method declared on ThresholdClass nonvirtually. Both members return
        /// this class's values, so that comparison stops at StringBridge.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2073:Target return value does not satisfy annotation 'DynamicallyAccessedMembersAttribute' in order to meet annotations for source value of method return type", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// ManagedPeerType is StringBridge itself, taken from the typeof passed when _members was
        /// built.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.CodeAnalysis.SuppressMessage("Trimming", "IL2072:Target method return value does not satisfy 'DynamicallyAccessedMembersAttribute' requirements because the field or parameter can be assigned with value which cannot be statically discovered.", Justification = "It is UNREASONABLE XAJavaTypeManager/StringBridge should be trimmed when DynamicDependencyAttribute appear in .ctor")]
        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java object that already exists, for example when GetObject meets a Ma reference
        /// that has no managed peer yet. transfer tells the base what to do with javaReference:
        /// TransferLocalRef takes a lasting reference and frees the local one, and DoNotTransfer
        /// leaves the caller's reference alone.
        /// </summary>
        protected StringBridge (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        /// <summary>
        /// Binds to the Java no-argument constructor. The base gets a zero handle, so no Java
        /// object exists until the steps below make one.
        /// </summary>
        [Register (".ctor", "()V", "")]
        public unsafe StringBridge () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "()V";
            // A handle is already set when the runtime attached this object to an existing Java
            // instance before the constructor ran. Making a second Java object here would tie the
            // managed object to the wrong instance, so construction stops.
            if (((global::Java.Lang.Object) this).Handle != IntPtr.Zero)
                return;

            // Passing GetType() and not typeof(StringBridge) lets a managed subclass get an object
            // of its own Java class instead of a plain Ma. __r holds only a local reference at
            // this point.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
            // TransferLocalRef makes this object own the Java instance through a lasting reference
            // and releases the local one, so each construction leaves no local reference behind.
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            // Completes construction by running the "()V" constructor where StartCreateInstance
            // left it pending. It needs the handle set on the previous line, so these three steps
            // must stay in this order.
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }

        /// <summary>
        /// Holds the callback delegate once it is first built. As a static field it is shared by
        /// every subclass, and it keeps the delegate reachable so the garbage collector cannot
        /// reclaim it while native code may still call it.
        /// </summary>
        static Delegate? cb_ReadFirstText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry point Java calls for a() when a managed subclass overrides ReadFirstText. The this
        /// reference belongs to the JNI call frame, so DoNotTransfer only looks up the existing
        /// managed peer. The result goes back as a fresh local Java string that the Java caller
        /// then owns, and a null result becomes a null Java string.
        /// </summary>
        static IntPtr n_ReadFirstText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadFirstText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// The runtime finds this method through the name in the Register attribute on
        /// ReadFirstText when it registers natives for a managed subclass. Renaming it without
        /// changing that string breaks registration only at run time. CreateDelegate wraps
        /// n_ReadFirstText so a managed exception thrown inside is caught at the boundary instead
        /// of unwinding through Java frames.
        /// </summary>
        static Delegate GetAHandler ()
        {
            // _JniMarshal_PP_L matches the shape of n_ReadFirstText: two pointer parameters, the
            // environment and this, then a reference result after the underscore.
            if (cb_ReadFirstText == null)
                cb_ReadFirstText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadFirstText);
            return cb_ReadFirstText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadFirstText to Java method a with signature ()Ljava/lang/String;. Java's a() and
        /// a(String) share a name, which is why every key string here carries the full signature
        /// and not the name alone.
        /// </summary>
        [Register ("a", "()Ljava/lang/String;", "GetAHandler")]
        public virtual unsafe string? ReadFirstText ()
        {
            const string __id = "a.()Ljava/lang/String;";

            // Virtual invocation, so a Java subclass's override of a() runs. The null argument
            // pointer fits the empty parameter list. If the Java method throws, the call raises an
            // exception here and the conversion below does not run.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // TransferLocalRef lets GetString release the returned local reference after it copies
            // the characters, so repeated reads do not fill the JNI local reference table. A null
            // Java string yields null.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for the a(String) callback, filled on first request by
        /// GetA_Ljava_lang_String_Handler.
        /// </summary>
        static Delegate? cb_WriteFirstText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java-to-managed path for a(String). The argument reference stays owned by Java
        /// (DoNotTransfer), and its text is copied into a managed string before WriteFirstText
        /// runs. The ! only silences nullable analysis, so a null Java argument still arrives as
        /// null.
        /// </summary>
        static void n_WriteFirstText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteFirstText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// The handler name spells out the Java overload: the parameter descriptor
        /// Ljava/lang/String; becomes _Ljava_lang_String_ once its slashes and semicolon are
        /// replaced. _JniMarshal_PPL_V means environment, this and one reference parameter, with no
        /// result.
        /// </summary>
        static Delegate GetA_Ljava_lang_String_Handler ()
        {
            if (cb_WriteFirstText == null)
                cb_WriteFirstText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteFirstText);
            return cb_WriteFirstText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Shares the Java name a with ReadFirstText. Only the (Ljava/lang/String;)V signature
        /// tells the two apart at lookup: one java.lang.String parameter, V for void.
        /// </summary>
        [Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteFirstText (string? p0)
        {
            const string __id = "a.(Ljava/lang/String;)V";
            // A null p0 is passed to Java as a null reference. Otherwise a new local
            // java.lang.String is made, which this method owns and must delete.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                // One stack slot for the single argument. It lives until the method returns, which
                // is long enough because the Java call finishes before then.
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // Dispatches the same way as the getter. A Java exception leaves this call and
                // passes through the finally block on its way out.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Runs even when the Java call throws and releases the local string reference.
                // Without it, each call would leave one local reference behind in the current JNI
                // frame.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for b(), built once by GetBHandler and kept reachable for native
        /// callers.
        /// </summary>
        static Delegate? cb_ReadSecondText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Called by Java for b() on an overriding managed subclass. It uses the same conversion as
        /// n_ReadFirstText, and its result reaches Java as a new local string reference.
        /// </summary>
        static IntPtr n_ReadSecondText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadSecondText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// The runtime looks this up by the third string of the Register attribute on
        /// ReadSecondText, so the two names must match exactly.
        /// </summary>
        static Delegate GetBHandler ()
        {
            if (cb_ReadSecondText == null)
                cb_ReadSecondText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadSecondText);
            return cb_ReadSecondText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Maps ReadSecondText to b()Ljava/lang/String;, the same shape as ReadFirstText under a
        /// different Java name.
        /// </summary>
        [Register ("b", "()Ljava/lang/String;", "GetBHandler")]
        public virtual unsafe string? ReadSecondText ()
        {
            const string __id = "b.()Ljava/lang/String;";

            // Example: if Java's b() returns "x", the line below produces the managed string "x",
            // and the local reference in __rm has already been released when this method returns.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteSecondText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Copies Java's string argument into managed text, then dispatches to WriteSecondText,
        /// which a subclass may have overridden.
        /// </summary>
        static void n_WriteSecondText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteSecondText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Pairs with the b(String) registration. _JniMarshal_PPL_V fits n_WriteSecondText's three
        /// pointer-sized parameters and void result.
        /// </summary>
        static Delegate GetB_Ljava_lang_String_Handler ()
        {
            if (cb_WriteSecondText == null)
                cb_WriteSecondText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteSecondText);
            return cb_WriteSecondText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// The string-taking overload b(String), with no result value.
        /// </summary>
        [Register ("b", "(Ljava/lang/String;)V", "GetB_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteSecondText (string? p0)
        {
            const string __id = "b.(Ljava/lang/String;)V";
            // A local reference made here belongs to this call alone; the finally block below
            // frees it whether or not Java throws.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Freed after the Java call so the string stays valid for the whole of b(String).
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for c(); null until GetCHandler first runs.
        /// </summary>
        static Delegate? cb_ReadThirdText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java's c() lands here only for a managed subclass that overrides ReadThirdText. The
        /// override's string, or null, goes back as a new local Java reference.
        /// </summary>
        static IntPtr n_ReadThirdText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadThirdText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the wrapped delegate on first call and returns the stored one afterwards.
        /// </summary>
        static Delegate GetCHandler ()
        {
            if (cb_ReadThirdText == null)
                cb_ReadThirdText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadThirdText);
            return cb_ReadThirdText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Key c.()Ljava/lang/String; reads as name c, no parameters, a java.lang.String result.
        /// </summary>
        [Register ("c", "()Ljava/lang/String;", "GetCHandler")]
        public virtual unsafe string? ReadThirdText ()
        {
            const string __id = "c.()Ljava/lang/String;";

            // No arguments, so null stands in for the argument array; the result arrives as a
            // local reference in __rm.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteThirdText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's c(String) call: the argument is read with DoNotTransfer because Java
        /// keeps ownership of it.
        /// </summary>
        static void n_WriteThirdText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteThirdText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for c(String), found by the name given in the attribute on
        /// WriteThirdText.
        /// </summary>
        static Delegate GetC_Ljava_lang_String_Handler ()
        {
            if (cb_WriteThirdText == null)
                cb_WriteThirdText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteThirdText);
            return cb_WriteThirdText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteThirdText to c(Ljava/lang/String;)V, the void overload next to ReadThirdText.
        /// </summary>
        [Register ("c", "(Ljava/lang/String;)V", "GetC_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteThirdText (string? p0)
        {
            const string __id = "c.(Ljava/lang/String;)V";
            // NewString copies the managed text into a new local Java string, or yields a zero
            // handle for null.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Releases the argument reference even if c(String) throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for d(); the pattern is the same as for a() through c().
        /// </summary>
        static Delegate? cb_ReadFourthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's d() on overriding subclasses; DoNotTransfer, because the this reference
        /// belongs to the Java caller's frame.
        /// </summary>
        static IntPtr n_ReadFourthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadFourthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// The handler name must equal the third Register string on ReadFourthText, or the runtime
        /// cannot find it.
        /// </summary>
        static Delegate GetDHandler ()
        {
            if (cb_ReadFourthText == null)
                cb_ReadFourthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadFourthText);
            return cb_ReadFourthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Maps to d()Ljava/lang/String;.
        /// </summary>
        [Register ("d", "()Ljava/lang/String;", "GetDHandler")]
        public virtual unsafe string? ReadFourthText ()
        {
            const string __id = "d.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the Java string and drops the local reference in one step, so nothing is left
            // for the caller to free.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteFourthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Receives Java's d(String): converts the argument, then calls WriteFourthText on the
        /// managed peer.
        /// </summary>
        static void n_WriteFourthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteFourthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Supplies the delegate for d(String) and caches it in cb_WriteFourthText.
        /// </summary>
        static Delegate GetD_Ljava_lang_String_Handler ()
        {
            if (cb_WriteFourthText == null)
                cb_WriteFourthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteFourthText);
            return cb_WriteFourthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Key d.(Ljava/lang/String;)V: one string in, nothing out.
        /// </summary>
        [Register ("d", "(Ljava/lang/String;)V", "GetD_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteFourthText (string? p0)
        {
            const string __id = "d.(Ljava/lang/String;)V";
            // Allocates the single local reference this call must release below.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The JniArgumentValue holds only the handle, so native_p0 must stay alive until
                // this call returns, which the finally ordering ensures.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Deleting after the call and not before keeps the argument valid while Java reads
                // it.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for e(), kept static so it outlives any single instance.
        /// </summary>
        static Delegate? cb_ReadFifthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java-to-managed bridge for e(); a managed exception thrown here is handled by the
        /// wrapper from GetEHandler.
        /// </summary>
        static IntPtr n_ReadFifthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadFifthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Lazily wraps n_ReadFifthText as a _JniMarshal_PP_L delegate.
        /// </summary>
        static Delegate GetEHandler ()
        {
            if (cb_ReadFifthText == null)
                cb_ReadFifthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadFifthText);
            return cb_ReadFifthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadFifthText to e()Ljava/lang/String;.
        /// </summary>
        [Register ("e", "()Ljava/lang/String;", "GetEHandler")]
        public virtual unsafe string? ReadFifthText ()
        {
            const string __id = "e.()Ljava/lang/String;";

            // Virtual call with no arguments; a Java exception surfaces here as a managed
            // exception.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteFifthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's e(String) for overriding subclasses, converting the borrowed argument
        /// reference to managed text.
        /// </summary>
        static void n_WriteFifthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteFifthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handler for e(String): Ljava/lang/String; in the signature becomes _Ljava_lang_String_
        /// in this name.
        /// </summary>
        static Delegate GetE_Ljava_lang_String_Handler ()
        {
            if (cb_WriteFifthText == null)
                cb_WriteFifthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteFifthText);
            return cb_WriteFifthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Key e.(Ljava/lang/String;)V: name e, one java.lang.String parameter, void return.
        /// </summary>
        [Register ("e", "(Ljava/lang/String;)V", "GetE_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteFifthText (string? p0)
        {
            const string __id = "e.(Ljava/lang/String;)V";
            // Zero handle for a null p0, otherwise a new local reference owned here.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // Calls Java's e(String); any Java exception escapes after the finally block runs.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // One delete for the one NewString above, keeping the local reference count
                // balanced.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for f().
        /// </summary>
        static Delegate? cb_ReadSixthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Called from Java for f() when ReadSixthText is overridden; it returns the override's
        /// text as a new local Java string.
        /// </summary>
        static IntPtr n_ReadSixthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadSixthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the f() callback delegate once and reuses it afterwards.
        /// </summary>
        static Delegate GetFHandler ()
        {
            if (cb_ReadSixthText == null)
                cb_ReadSixthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadSixthText);
            return cb_ReadSixthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Maps ReadSixthText to f()Ljava/lang/String;.
        /// </summary>
        [Register ("f", "()Ljava/lang/String;", "GetFHandler")]
        public virtual unsafe string? ReadSixthText ()
        {
            const string __id = "f.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Null from Java becomes null here; otherwise the characters are copied and the local
            // reference released.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteSixthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java's f(String) enters here; the ! does not stop a null argument from reaching
        /// WriteSixthText.
        /// </summary>
        static void n_WriteSixthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteSixthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for f(String), cached in cb_WriteSixthText.
        /// </summary>
        static Delegate GetF_Ljava_lang_String_Handler ()
        {
            if (cb_WriteSixthText == null)
                cb_WriteSixthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteSixthText);
            return cb_WriteSixthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteSixthText to f(Ljava/lang/String;)V.
        /// </summary>
        [Register ("f", "(Ljava/lang/String;)V", "GetF_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteSixthText (string? p0)
        {
            const string __id = "f.(Ljava/lang/String;)V";
            // Makes the local Java string for the single argument.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Frees that string after the call, including on failure.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for g().
        /// </summary>
        static Delegate? cb_ReadSeventhText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's g() into an overriding managed subclass.
        /// </summary>
        static IntPtr n_ReadSeventhText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadSeventhText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Returns the stored delegate after its first creation; the name matches the Register
        /// attribute on ReadSeventhText.
        /// </summary>
        static Delegate GetGHandler ()
        {
            if (cb_ReadSeventhText == null)
                cb_ReadSeventhText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadSeventhText);
            return cb_ReadSeventhText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadSeventhText to g()Ljava/lang/String;.
        /// </summary>
        [Register ("g", "()Ljava/lang/String;", "GetGHandler")]
        public virtual unsafe string? ReadSeventhText ()
        {
            const string __id = "g.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // GetString takes over the local reference in __rm and releases it once the text is
            // copied.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteSeventhText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Converts Java's g(String) argument and forwards it to WriteSeventhText.
        /// </summary>
        static void n_WriteSeventhText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteSeventhText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handler for g(String) with the _JniMarshal_PPL_V shape.
        /// </summary>
        static Delegate GetG_Ljava_lang_String_Handler ()
        {
            if (cb_WriteSeventhText == null)
                cb_WriteSeventhText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteSeventhText);
            return cb_WriteSeventhText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteSeventhText to g(Ljava/lang/String;)V.
        /// </summary>
        [Register ("g", "(Ljava/lang/String;)V", "GetG_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteSeventhText (string? p0)
        {
            const string __id = "g.(Ljava/lang/String;)V";
            // The only Java reference this method creates; the finally block deletes it.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The virtual call lets a Java subclass's override of g(String) run.
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for h().
        /// </summary>
        static Delegate? cb_ReadEighthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's h() for overriding subclasses; a null managed result reaches Java as
        /// null.
        /// </summary>
        static IntPtr n_ReadEighthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadEighthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the h() callback delegate on first use.
        /// </summary>
        static Delegate GetHHandler ()
        {
            if (cb_ReadEighthText == null)
                cb_ReadEighthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadEighthText);
            return cb_ReadEighthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadEighthText to h()Ljava/lang/String;.
        /// </summary>
        [Register ("h", "()Ljava/lang/String;", "GetHHandler")]
        public virtual unsafe string? ReadEighthText ()
        {
            const string __id = "h.()Ljava/lang/String;";

            // Resolves the method ID from the cache by its key string, then invokes it on this
            // object.
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteEighthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java's h(String) arrives here; the argument reference stays with Java.
        /// </summary>
        static void n_WriteEighthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteEighthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for h(String).
        /// </summary>
        static Delegate GetH_Ljava_lang_String_Handler ()
        {
            if (cb_WriteEighthText == null)
                cb_WriteEighthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteEighthText);
            return cb_WriteEighthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteEighthText to h(Ljava/lang/String;)V.
        /// </summary>
        [Register ("h", "(Ljava/lang/String;)V", "GetH_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteEighthText (string? p0)
        {
            const string __id = "h.(Ljava/lang/String;)V";
            // Creates the local Java string that is passed as the only argument.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Balances the NewString above so repeated calls do not accumulate local
                // references.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for i().
        /// </summary>
        static Delegate? cb_ReadNinthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java-to-managed path for i(), used when ReadNinthText is overridden.
        /// </summary>
        static IntPtr n_ReadNinthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadNinthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds and caches the i() callback delegate.
        /// </summary>
        static Delegate GetIHandler ()
        {
            if (cb_ReadNinthText == null)
                cb_ReadNinthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadNinthText);
            return cb_ReadNinthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadNinthText to i()Ljava/lang/String;.
        /// </summary>
        [Register ("i", "()Ljava/lang/String;", "GetIHandler")]
        public virtual unsafe string? ReadNinthText ()
        {
            const string __id = "i.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Returns managed text copied from the Java result, or null for a null result.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteNinthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Receives Java's i(String) and forwards the converted text to WriteNinthText.
        /// </summary>
        static void n_WriteNinthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteNinthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for i(String).
        /// </summary>
        static Delegate GetI_Ljava_lang_String_Handler ()
        {
            if (cb_WriteNinthText == null)
                cb_WriteNinthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteNinthText);
            return cb_WriteNinthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteNinthText to i(Ljava/lang/String;)V.
        /// </summary>
        [Register ("i", "(Ljava/lang/String;)V", "GetI_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteNinthText (string? p0)
        {
            const string __id = "i.(Ljava/lang/String;)V";
            // One local reference, released in the finally block below.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Runs whether or not i(String) throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for j().
        /// </summary>
        static Delegate? cb_ReadTenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's j() on overriding subclasses; the result goes back as a new local
        /// string.
        /// </summary>
        static IntPtr n_ReadTenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadTenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the j() callback delegate once.
        /// </summary>
        static Delegate GetJHandler ()
        {
            if (cb_ReadTenthText == null)
                cb_ReadTenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadTenthText);
            return cb_ReadTenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadTenthText to j()Ljava/lang/String;, one of two Java methods named j.
        /// </summary>
        [Register ("j", "()Ljava/lang/String;", "GetJHandler")]
        public virtual unsafe string? ReadTenthText ()
        {
            const string __id = "j.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the returned string and releases its local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for j(String), which, unlike the void string-taking callbacks above,
        /// returns an object.
        /// </summary>
        static Delegate? cb_ExchangeTenthBridge;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Returns a Ma to Java. ToLocalJniHandle gives a new local reference to the Java object
        /// behind the managed result, or a zero handle when the result is null, and the Java caller
        /// owns that reference.
        /// </summary>
        static IntPtr n_ExchangeTenthBridge (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ExchangeTenthBridge (p0));
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// _JniMarshal_PPL_L: environment, this and one reference parameter, with a reference
        /// result, matching n_ExchangeTenthBridge.
        /// </summary>
        static Delegate GetJ_Ljava_lang_String_Handler ()
        {
            if (cb_ExchangeTenthBridge == null)
                cb_ExchangeTenthBridge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExchangeTenthBridge);
            return cb_ExchangeTenthBridge;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// The signature's return type is com/galvorio/torrelio/scankit/p/Ma, the class this type
        /// binds, so the result is wrapped as StringBridge.
        /// </summary>
        [Register ("j", "(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;", "GetJ_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? ExchangeTenthBridge (string? p0)
        {
            const string __id = "j.(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;";
            // Local string for the argument; the finally block deletes it once the call has
            // returned or thrown.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                // The returned Java object arrives as a local reference in __rm.
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // GetObject returns the managed peer already registered for that Java object if
                // there is one, and otherwise builds a new StringBridge through the protected
                // constructor. TransferLocalRef hands the local reference over so it is released,
                // and a null Java result gives null.
                return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs after the return value is computed, so the argument is freed without
                // affecting the returned object.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for k().
        /// </summary>
        static Delegate? cb_ReadEleventhText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's k() when ReadEleventhText is overridden.
        /// </summary>
        static IntPtr n_ReadEleventhText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadEleventhText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the k() callback delegate on first request.
        /// </summary>
        static Delegate GetKHandler ()
        {
            if (cb_ReadEleventhText == null)
                cb_ReadEleventhText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadEleventhText);
            return cb_ReadEleventhText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadEleventhText to k()Ljava/lang/String;.
        /// </summary>
        [Register ("k", "()Ljava/lang/String;", "GetKHandler")]
        public virtual unsafe string? ReadEleventhText ()
        {
            const string __id = "k.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Null in, null out; otherwise a managed copy with the local reference released.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteEleventhText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Receives Java's k(String) and calls WriteEleventhText with the converted text.
        /// </summary>
        static void n_WriteEleventhText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteEleventhText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for k(String).
        /// </summary>
        static Delegate GetK_Ljava_lang_String_Handler ()
        {
            if (cb_WriteEleventhText == null)
                cb_WriteEleventhText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteEleventhText);
            return cb_WriteEleventhText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteEleventhText to k(Ljava/lang/String;)V.
        /// </summary>
        [Register ("k", "(Ljava/lang/String;)V", "GetK_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteEleventhText (string? p0)
        {
            const string __id = "k.(Ljava/lang/String;)V";
            // Zero handle for null, otherwise a new local string owned by this call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Releases the argument reference after k(String) returns or throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for l().
        /// </summary>
        static Delegate? cb_ReadTwelfthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's l() into an overriding managed subclass.
        /// </summary>
        static IntPtr n_ReadTwelfthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadTwelfthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds and stores the l() callback delegate.
        /// </summary>
        static Delegate GetLHandler ()
        {
            if (cb_ReadTwelfthText == null)
                cb_ReadTwelfthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadTwelfthText);
            return cb_ReadTwelfthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadTwelfthText to l()Ljava/lang/String;.
        /// </summary>
        [Register ("l", "()Ljava/lang/String;", "GetLHandler")]
        public virtual unsafe string? ReadTwelfthText ()
        {
            const string __id = "l.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the result and releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteTwelfthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java's l(String) arrives here; the argument is borrowed, not owned.
        /// </summary>
        static void n_WriteTwelfthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteTwelfthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for l(String).
        /// </summary>
        static Delegate GetL_Ljava_lang_String_Handler ()
        {
            if (cb_WriteTwelfthText == null)
                cb_WriteTwelfthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteTwelfthText);
            return cb_WriteTwelfthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteTwelfthText to l(Ljava/lang/String;)V.
        /// </summary>
        [Register ("l", "(Ljava/lang/String;)V", "GetL_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteTwelfthText (string? p0)
        {
            const string __id = "l.(Ljava/lang/String;)V";
            // Creates the one local reference this call owns.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Deletes it whether the call succeeds or fails.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for m().
        /// </summary>
        static Delegate? cb_ReadThirteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's m() for overriding subclasses.
        /// </summary>
        static IntPtr n_ReadThirteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadThirteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the m() callback delegate on first use.
        /// </summary>
        static Delegate GetMHandler ()
        {
            if (cb_ReadThirteenthText == null)
                cb_ReadThirteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadThirteenthText);
            return cb_ReadThirteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadThirteenthText to m()Ljava/lang/String;.
        /// </summary>
        [Register ("m", "()Ljava/lang/String;", "GetMHandler")]
        public virtual unsafe string? ReadThirteenthText ()
        {
            const string __id = "m.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Returns a managed copy of the Java string, or null.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteThirteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Converts Java's m(String) argument and forwards it to WriteThirteenthText.
        /// </summary>
        static void n_WriteThirteenthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteThirteenthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for m(String).
        /// </summary>
        static Delegate GetM_Ljava_lang_String_Handler ()
        {
            if (cb_WriteThirteenthText == null)
                cb_WriteThirteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteThirteenthText);
            return cb_WriteThirteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteThirteenthText to m(Ljava/lang/String;)V.
        /// </summary>
        [Register ("m", "(Ljava/lang/String;)V", "GetM_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteThirteenthText (string? p0)
        {
            const string __id = "m.(Ljava/lang/String;)V";
            // Local Java string for the argument.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Released in all cases after the call.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for n().
        /// </summary>
        static Delegate? cb_ReadFourteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's n() when ReadFourteenthText is overridden.
        /// </summary>
        static IntPtr n_ReadFourteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadFourteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the n() callback delegate once.
        /// </summary>
        static Delegate GetNHandler ()
        {
            if (cb_ReadFourteenthText == null)
                cb_ReadFourteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadFourteenthText);
            return cb_ReadFourteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadFourteenthText to n()Ljava/lang/String;.
        /// </summary>
        [Register ("n", "()Ljava/lang/String;", "GetNHandler")]
        public virtual unsafe string? ReadFourteenthText ()
        {
            const string __id = "n.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the string, then releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteFourteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Receives Java's n(String); the text is copied before the managed method runs.
        /// </summary>
        static void n_WriteFourteenthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteFourteenthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for n(String).
        /// </summary>
        static Delegate GetN_Ljava_lang_String_Handler ()
        {
            if (cb_WriteFourteenthText == null)
                cb_WriteFourteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteFourteenthText);
            return cb_WriteFourteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteFourteenthText to n(Ljava/lang/String;)V.
        /// </summary>
        [Register ("n", "(Ljava/lang/String;)V", "GetN_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteFourteenthText (string? p0)
        {
            const string __id = "n.(Ljava/lang/String;)V";
            // Zero handle for a null p0.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Frees the argument reference after n(String).
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for o().
        /// </summary>
        static Delegate? cb_ReadFifteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's o() for overriding subclasses.
        /// </summary>
        static IntPtr n_ReadFifteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadFifteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the o() callback delegate on first request.
        /// </summary>
        static Delegate GetOHandler ()
        {
            if (cb_ReadFifteenthText == null)
                cb_ReadFifteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadFifteenthText);
            return cb_ReadFifteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadFifteenthText to o()Ljava/lang/String;.
        /// </summary>
        [Register ("o", "()Ljava/lang/String;", "GetOHandler")]
        public virtual unsafe string? ReadFifteenthText ()
        {
            const string __id = "o.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Managed copy of the result, with the local reference released.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteFifteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Java's o(String) enters here and is forwarded to WriteFifteenthText.
        /// </summary>
        static void n_WriteFifteenthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteFifteenthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for o(String).
        /// </summary>
        static Delegate GetO_Ljava_lang_String_Handler ()
        {
            if (cb_WriteFifteenthText == null)
                cb_WriteFifteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteFifteenthText);
            return cb_WriteFifteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteFifteenthText to o(Ljava/lang/String;)V.
        /// </summary>
        [Register ("o", "(Ljava/lang/String;)V", "GetO_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteFifteenthText (string? p0)
        {
            const string __id = "o.(Ljava/lang/String;)V";
            // One local reference, owned by this call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Deleted after the call, even on failure.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for p().
        /// </summary>
        static Delegate? cb_ReadSixteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's p() into an overriding managed subclass.
        /// </summary>
        static IntPtr n_ReadSixteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadSixteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates and caches the p() callback delegate.
        /// </summary>
        static Delegate GetPHandler ()
        {
            if (cb_ReadSixteenthText == null)
                cb_ReadSixteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadSixteenthText);
            return cb_ReadSixteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadSixteenthText to p()Ljava/lang/String;.
        /// </summary>
        [Register ("p", "()Ljava/lang/String;", "GetPHandler")]
        public virtual unsafe string? ReadSixteenthText ()
        {
            const string __id = "p.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the string and releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate? cb_WriteSixteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Converts Java's p(String) argument and calls WriteSixteenthText.
        /// </summary>
        static void n_WriteSixteenthText (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            __this.WriteSixteenthText (p0);
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for p(String).
        /// </summary>
        static Delegate GetP_Ljava_lang_String_Handler ()
        {
            if (cb_WriteSixteenthText == null)
                cb_WriteSixteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_WriteSixteenthText);
            return cb_WriteSixteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds WriteSixteenthText to p(Ljava/lang/String;)V.
        /// </summary>
        [Register ("p", "(Ljava/lang/String;)V", "GetP_Ljava_lang_String_Handler")]
        public virtual unsafe void WriteSixteenthText (string? p0)
        {
            const string __id = "p.(Ljava/lang/String;)V";
            // Local Java string for the single argument.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                // Released after p(String) returns or throws.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for q().
        /// </summary>
        static Delegate? cb_ReadSeventeenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's q() for overriding subclasses.
        /// </summary>
        static IntPtr n_ReadSeventeenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadSeventeenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the q() callback delegate once.
        /// </summary>
        static Delegate GetQHandler ()
        {
            if (cb_ReadSeventeenthText == null)
                cb_ReadSeventeenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadSeventeenthText);
            return cb_ReadSeventeenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadSeventeenthText to q()Ljava/lang/String;.
        /// </summary>
        [Register ("q", "()Ljava/lang/String;", "GetQHandler")]
        public virtual unsafe string? ReadSeventeenthText ()
        {
            const string __id = "q.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Managed copy of the result, or null.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for q(String), another of the four string-taking methods that return a
        /// Ma.
        /// </summary>
        static Delegate? cb_ExchangeSeventeenthBridge;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Converts the Java argument, calls the managed method, and returns a new local reference
        /// to the result's Java object, or zero for null.
        /// </summary>
        static IntPtr n_ExchangeSeventeenthBridge (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ExchangeSeventeenthBridge (p0));
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler with the _JniMarshal_PPL_L shape, for a reference result.
        /// </summary>
        static Delegate GetQ_Ljava_lang_String_Handler ()
        {
            if (cb_ExchangeSeventeenthBridge == null)
                cb_ExchangeSeventeenthBridge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExchangeSeventeenthBridge);
            return cb_ExchangeSeventeenthBridge;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ExchangeSeventeenthBridge to
        /// q(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;.
        /// </summary>
        [Register ("q", "(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;", "GetQ_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? ExchangeSeventeenthBridge (string? p0)
        {
            const string __id = "q.(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;";
            // Local argument string, freed in the finally block below.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Reuses the existing managed peer of the returned object when one exists,
                // otherwise wraps it as a new StringBridge, and releases the local reference.
                return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Runs after the return value is built, so only the argument is freed.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for r().
        /// </summary>
        static Delegate? cb_ReadEighteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's r() into an overriding subclass.
        /// </summary>
        static IntPtr n_ReadEighteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadEighteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the r() callback delegate on first use.
        /// </summary>
        static Delegate GetRHandler ()
        {
            if (cb_ReadEighteenthText == null)
                cb_ReadEighteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadEighteenthText);
            return cb_ReadEighteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadEighteenthText to r()Ljava/lang/String;.
        /// </summary>
        [Register ("r", "()Ljava/lang/String;", "GetRHandler")]
        public virtual unsafe string? ReadEighteenthText ()
        {
            const string __id = "r.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the string and releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for r(String), which returns a Ma.
        /// </summary>
        static Delegate? cb_ExchangeEighteenthBridge;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Forwards Java's r(String) to ExchangeEighteenthBridge and returns its result as a new
        /// local reference, or zero for null.
        /// </summary>
        static IntPtr n_ExchangeEighteenthBridge (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ExchangeEighteenthBridge (p0));
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for r(String) with a reference result.
        /// </summary>
        static Delegate GetR_Ljava_lang_String_Handler ()
        {
            if (cb_ExchangeEighteenthBridge == null)
                cb_ExchangeEighteenthBridge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExchangeEighteenthBridge);
            return cb_ExchangeEighteenthBridge;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ExchangeEighteenthBridge to
        /// r(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;.
        /// </summary>
        [Register ("r", "(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;", "GetR_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? ExchangeEighteenthBridge (string? p0)
        {
            const string __id = "r.(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;";
            // Local argument string owned by this call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Maps the returned Java object to its managed peer, or to a new wrapper, and
                // takes over the local reference.
                return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the argument after the call.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for s().
        /// </summary>
        static Delegate? cb_ReadNineteenthText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Handles Java's s() when ReadNineteenthText is overridden.
        /// </summary>
        static IntPtr n_ReadNineteenthText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadNineteenthText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Builds the s() callback delegate once.
        /// </summary>
        static Delegate GetSHandler ()
        {
            if (cb_ReadNineteenthText == null)
                cb_ReadNineteenthText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadNineteenthText);
            return cb_ReadNineteenthText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadNineteenthText to s()Ljava/lang/String;.
        /// </summary>
        [Register ("s", "()Ljava/lang/String;", "GetSHandler")]
        public virtual unsafe string? ReadNineteenthText ()
        {
            const string __id = "s.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the string, or returns null, and releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for s(String), the last of the four string-taking methods that return a
        /// Ma.
        /// </summary>
        static Delegate? cb_ExchangeNineteenthBridge;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Converts the argument, calls ExchangeNineteenthBridge and hands Java a new local
        /// reference to the result, or zero for null.
        /// </summary>
        static IntPtr n_ExchangeNineteenthBridge (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            var p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.ToLocalJniHandle (__this.ExchangeNineteenthBridge (p0));
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Registration handler for s(String).
        /// </summary>
        static Delegate GetS_Ljava_lang_String_Handler ()
        {
            if (cb_ExchangeNineteenthBridge == null)
                cb_ExchangeNineteenthBridge = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_ExchangeNineteenthBridge);
            return cb_ExchangeNineteenthBridge;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ExchangeNineteenthBridge to
        /// s(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;.
        /// </summary>
        [Register ("s", "(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;", "GetS_Ljava_lang_String_Handler")]
        public virtual unsafe global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? ExchangeNineteenthBridge (string? p0)
        {
            const string __id = "s.(Ljava/lang/String;)Lcom/galvorio/torrelio/scankit/p/Ma;";
            // Local argument string, released in the finally block.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue (native_p0);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                // Returns the managed peer of the Java result, creating one if none exists, or
                // null for a null result.
                return global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                // Frees the argument reference after the call.
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        /// <summary>
        /// Cached delegate for t(). Unlike a through s, t has only the no-argument string form in
        /// this binding.
        /// </summary>
        static Delegate? cb_ReadTwentiethText;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Entry for Java's t() into an overriding managed subclass.
        /// </summary>
        static IntPtr n_ReadTwentiethText (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return JNIEnv.NewString (__this.ReadTwentiethText ());
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Creates the t() callback delegate on first request.
        /// </summary>
        static Delegate GetTHandler ()
        {
            if (cb_ReadTwentiethText == null)
                cb_ReadTwentiethText = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_ReadTwentiethText);
            return cb_ReadTwentiethText;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadTwentiethText to t()Ljava/lang/String;.
        /// </summary>
        [Register ("t", "()Ljava/lang/String;", "GetTHandler")]
        public virtual unsafe string? ReadTwentiethText ()
        {
            const string __id = "t.()Ljava/lang/String;";

            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, null);
            // Copies the string and releases the local reference.
            return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Cached delegate for u(), the only callback here with a primitive result.
        /// </summary>
        static Delegate? cb_ReadTwentyFirstFlag;
#pragma warning disable CA1416, CA1417
        /// <summary>
        /// Returns the override's bool directly; there is no reference to create for the result or
        /// to release.
        /// </summary>
        static bool n_ReadTwentyFirstFlag (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            return __this.ReadTwentyFirstFlag ();
        }
#pragma warning restore CA1416, CA1417

#pragma warning disable CA1416, CA1417
        /// <summary>
        /// _JniMarshal_PP_Z: two pointer parameters and a Z result, the same letter the signature
        /// ()Z uses for boolean.
        /// </summary>
        static Delegate GetUHandler ()
        {
            if (cb_ReadTwentyFirstFlag == null)
                cb_ReadTwentyFirstFlag = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_ReadTwentyFirstFlag);
            return cb_ReadTwentyFirstFlag;
        }
#pragma warning restore CA1416, CA1417

        /// <summary>
        /// Binds ReadTwentyFirstFlag to u()Z; Z is the JNI code for boolean.
        /// </summary>
        [Register ("u", "()Z", "GetUHandler")]
        public virtual unsafe bool ReadTwentyFirstFlag ()
        {
            const string __id = "u.()Z";

            // InvokeVirtualBooleanMethod yields the value itself, so, unlike the string getters,
            // no local reference is made and none needs freeing.
            var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, null);
            return __rm;
        }
    }
}
