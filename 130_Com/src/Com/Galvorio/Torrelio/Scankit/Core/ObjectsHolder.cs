/*
 * Gives managed code access to two Java classes through JNI: ScanRequest, built from a list of
 * ScanDataBridge items and three strings, and ScanController, which holds flags, references and a
 * static default instance, and has register, attach and check calls. Each type routes every field
 * and method access through its own static _members table. That table resolves Java members from a
 * "name.signature" string. Managed arguments become JNI references, the call is made, and local
 * references are deleted in a finally block. Overridable methods pair a lazily built delegate, a
 * Get…Handler method and an n_… callback so Java can call into managed overrides. Methods without
 * a handler call straight into Java.
 */
using System;
using System.Collections.Generic;
using Java.Interop;
using Android.Runtime;

namespace Com.Galvorio.Torrelio.Scankit.Core {
    /// <summary>
    /// Binds the Java class com/galvorio/torrelio/scankit/p/N; DoNotGenerateAcw means no Java callable
    /// wrapper is generated, so the Java class must already exist in the bound library.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute ("com/galvorio/torrelio/scankit/p/N", DoNotGenerateAcw=true)]
    public class ScanRequest : global::Java.Lang.Object {
        /// <summary>
        /// Holds the delegate for Java method a()V. It stays null until GetAHandler first runs and
        /// is reused after that.
        /// </summary>
        static Delegate? cb_a;

        /// <summary>
        /// Returns the JNI class handle for com/galvorio/torrelio/scankit/p/N, taken from the peer
        /// type that _members resolved.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Gives the Java.Lang.Object base class this type's member table, so the base's lookups
        /// resolve against N and not a parent class.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// Supplies the class handle the base class uses to tell whether a call targets exactly
        /// this Java class or a subclass of it.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The Invoke…Virtual… calls compare this managed type with the instance's runtime type.
        /// For an exact ScanRequest they dispatch virtually in Java. For a managed subclass they
        /// call N's implementation directly, so an override that calls base does not loop back into
        /// itself.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Used when the runtime wraps a Java object that already exists. The transfer value tells
        /// whether this wrapper takes over javaReference or only borrows it.
        /// </summary>
        protected ScanRequest (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Static and built once when the type initializes. It caches the field and method IDs that
        /// every member here looks up by their "name.signature" strings.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/N", typeof (ScanRequest));

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='N']/field[@name='b']"
        [Register ("b")]
        public string FirstText {
            // Reads Java field b of type String. GetObjectValue returns a local reference, and
            // GetString with TransferLocalRef turns it into a managed string and releases that
            // reference. A null Java field yields a null string.
            get {
                const string __id = "b.Ljava/lang/String;";
        		var __v = _members.InstanceFields.GetObjectValue (__id, this);
        		return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
            	// Makes a fresh local Java string for value. It must be deleted after the field is
            	// set, or repeated sets in a loop would fill the JNI local reference table.
            	nint native_value = JNIEnv.NewString (value);
            	const string __id = "b.Ljava/lang/String;";
            	try {
            	    JniObjectReference __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		// The Java field now holds the string through its own reference, so freeing
            		// the local one here does not clear the field. The finally block also frees it
            		// if SetValue throws.
            		JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='N']/field[@name='c']"
        [Register ("c")]
        public string SecondText {
            // Works the same as FirstText, but on Java field c. The getter frees the local
            // reference it receives, and the setter frees the string it creates.
            get {
                const string __id = "c.Ljava/lang/String;";
        		var __v = _members.InstanceFields.GetObjectValue (__id, this);
        		return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
            	nint native_value = JNIEnv.NewString (value);
            	const string __id = "c.Ljava/lang/String;";
            	try {
            	    JniObjectReference __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='N']/field[@name='d']"
        [Register ("d")]
        public string ThirdText {
            // Works the same as FirstText, but on Java field d.
            get {
                const string __id = "d.Ljava/lang/String;";
        		var __v = _members.InstanceFields.GetObjectValue (__id, this);
        		return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
            	nint native_value = JNIEnv.NewString (value);
            	const string __id = "d.Ljava/lang/String;";
            	try {
            	    JniObjectReference __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='N']/constructor[@name='N' and count(parameter)=4 and parameter[1][@type='java.util.List&lt;com.galvorio.torrelio.scankit.p.J&gt;'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String'] and parameter[4][@type='java.lang.String']]"
        [Register (".ctor", "(Ljava/util/List;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        unsafe public ScanRequest (global::System.Collections.Generic.IList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge> p0, string? p1, string? p2, string? p3)
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Handle is already set when Java created the object first and the runtime is only
            // attaching this managed peer. Skipping here stops a second Java object from being
            // made.
            if (Handle != IntPtr.Zero)
                return;

            // Converts the managed list into a local reference to a Java list, to match the
            // java.util.List parameter in the constructor signature.
            var native_p0 = global::Android.Runtime.JavaList<global::Com.Galvorio.Torrelio.Scankit.Core.ScanDataBridge>.ToLocalJniHandle (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            IntPtr native_p2 = JNIEnv.NewString (p2);
            IntPtr native_p3 = JNIEnv.NewString (p3);
            try {
            	// Allocates four argument slots on the stack. Their order must match the
            	// signature's List, String, String, String exactly, or Java receives mismatched
            	// types.
            	JniArgumentValue* __args = stackalloc JniArgumentValue [4];
            	__args [0] = new JniArgumentValue (native_p0);
            	__args [1] = new JniArgumentValue (native_p1);
            	__args [2] = new JniArgumentValue (native_p2);
            	__args [3] = new JniArgumentValue (native_p3);
            	// GetType() lets a managed subclass create its own Java type and not plain N. The
            	// handle is attached between the Start and Finish calls, so the Java constructor
            	// runs on an object already tied to this wrapper.
            	var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/util/List;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", GetType (), __args);
            	// TransferLocalRef hands the new local reference to this wrapper, which then owns
            	// the Java object's lifetime.
            	SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            	_members.InstanceMethods.FinishCreateInstance ("(Ljava/util/List;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
            } finally {
            	// Frees all four local references even if construction throws. For each one, the
            	// Java object either has what it needs already or has failed.
            	JNIEnv.DeleteLocalRef (native_p0);
            	JNIEnv.DeleteLocalRef (native_p1);
            	JNIEnv.DeleteLocalRef (native_p2);
            	JNIEnv.DeleteLocalRef (native_p3);
            	// Keeps the managed list reachable until the Java list built from it has been
            	// passed and released.
            	global::System.GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Named in Execute's Register attribute. The runtime calls it when it binds a managed
        /// subclass that overrides Execute. It wraps n_A once, so managed exceptions are routed
        /// back to Java.
        /// </summary>
        static Delegate GetAHandler ()
        {
            if (cb_a == null)
                cb_a = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_A);
            return cb_a;
        }

        /// <summary>
        /// Entry point for Java calls to a()V. It looks up the wrapper for the Java this with
        /// DoNotTransfer, because the JNI caller owns that reference. It then calls Execute, which
        /// reaches any managed override.
        /// </summary>
        static void n_A (IntPtr jnienv, IntPtr native__this)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanRequest __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanRequest> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            __this.Execute ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='N']/method[@name='a' and count(parameter)=0]"
        [Register ("a", "()V", "GetAHandler")]
        public virtual unsafe void Execute ()
        {
            // Calls Java method a with no arguments. Through the ThresholdType check, a managed
            // subclass that calls base.Execute reaches N's Java code and not n_A again.
            const string __id = "a.()V";
            try {
                _members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, null);
            } finally {
            }
        }

    }

    /// <summary>
    /// Binds com/galvorio/torrelio/scankit/p/Na; like ScanRequest it relies on the existing Java class,
    /// with no generated wrapper.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute ("com/galvorio/torrelio/scankit/p/Na", DoNotGenerateAcw=true)]
    public class ScanController : global::Java.Lang.Object {
        /// <summary>
        /// Holds one cached delegate for each overridable Java method: a(Context,Bundle),
        /// a(String), b(Context), b(Ma) and b(String). Each stays null until its Get…Handler first
        /// runs.
        /// </summary>
        static Delegate? cb_a_Landroid_content_Context_Landroid_os_Bundle_;
        static Delegate? cb_a_Ljava_lang_String_;
        static Delegate? cb_b_Landroid_content_Context_;
        static Delegate? cb_b_Lcom_galvorio_torrelio_scankit_p_Ma_;
        static Delegate? cb_b_Ljava_lang_String_;

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='c']"
        [Register ("c")]
        public static global::Com.Galvorio.Torrelio.Scankit.Core.ScanController? DefaultInstance {
            // Reads static field c. GetObject returns the wrapper already registered for that Java
            // object, or makes a new one. It returns null when the field is null.
            get {
                const string __id = "c.Lcom/galvorio/torrelio/scankit/p/Na;";
                var __v = _members.StaticFields.GetObjectValue (__id);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "c.Lcom/galvorio/torrelio/scankit/p/Na;";
                // Makes a local reference to value, or a zero handle for null, which writes Java
                // null. It is deleted once the static field holds the value.
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
            	try {
            	    var __v = new JniObjectReference (native_value);
            		_members.StaticFields.SetValue (__id, __v);
            	} finally {
            		global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }

        /// <summary>
        /// Returns the JNI class handle for com/galvorio/torrelio/scankit/p/Na.
        /// </summary>
        internal static new IntPtr class_ref {
            get {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='d']"
        [Register ("d")]
        public bool Enabled {
            // Reads primitive boolean field d. Primitive fields create no JNI reference, so the
            // finally blocks here have nothing to free.
            get {
                const string __id = "d.Z";
        		var __v = _members.InstanceFields.GetBooleanValue (__id, this);
        		return __v;
            }
            set {
                const string __id = "d.Z";
            	try {
            		_members.InstanceFields.SetValue (__id, this, value);
            	} finally {
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='e']"
        [Register ("e")]
        public bool Active {
            // Works the same as Enabled, but on boolean field e.
            get {
                const string __id = "e.Z";
        		var __v = _members.InstanceFields.GetBooleanValue (__id, this);
        		return __v;
            }
            set {
                const string __id = "e.Z";
            	try {
            		_members.InstanceFields.SetValue (__id, this, value);
            	} finally {
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='f']"
        [Register ("f")]
        public string Tag {
            // Uses the same string pattern as ScanRequest.FirstText, on field f. A local Java
            // string is created for each set and freed afterwards.
            get {
                const string __id = "f.Ljava/lang/String;";
        		var __v = _members.InstanceFields.GetObjectValue (__id, this);
        		return JNIEnv.GetString (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
            	nint native_value = JNIEnv.NewString (value);
            	const string __id = "f.Ljava/lang/String;";
            	try {
            	    JniObjectReference __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='g']"
        [Register ("g")]
        public global::Android.Content.Context? AppContext {
            // Field g holds an android.content.Context. The getter returns the existing wrapper
            // for that Java object or null, and the setter passes Java null when value is null.
            get {
                const string __id = "g.Landroid/content/Context;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "g.Landroid/content/Context;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
            	try {
            	    var __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='h']"
        [Register ("h")]
        public global::Com.Galvorio.Torrelio.Scankit.Core.Pa? Settings {
            // Field h has Java type Pa. It is read and written with the same reference handling as
            // AppContext.
            get {
                const string __id = "h.Lcom/galvorio/torrelio/scankit/p/Pa;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.Pa> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "h.Lcom/galvorio/torrelio/scankit/p/Pa;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
            	try {
            	    var __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='i']"
        [Register ("i")]
        public global::Com.Galvorio.Torrelio.Framework.Network.Grs.GrsBaseInfo? BaseInfo {
            // Field i has Java type GrsBaseInfo. It is read and written with the same reference
            // handling as AppContext.
            get {
                const string __id = "i.Lcom/galvorio/torrelio/framework/network/grs/GrsBaseInfo;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Framework.Network.Grs.GrsBaseInfo> (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "i.Lcom/galvorio/torrelio/framework/network/grs/GrsBaseInfo;";
                IntPtr native_value = global::Android.Runtime.JNIEnv.ToLocalJniHandle (value);
            	try {
            	    var __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }
        
        // Metadata.xml XPath field reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/field[@name='j']"
        [Register ("j")]
        public global::System.Collections.IDictionary? Properties {
            // Field j is a java.util.Map. FromJniHandle wraps the reference as a managed
            // IDictionary and takes ownership of the local reference it receives.
            get {
                const string __id = "j.Ljava/util/Map;";
                var __v = _members.InstanceFields.GetObjectValue (__id, this);
                return global::Android.Runtime.JavaDictionary.FromJniHandle (__v.Handle, JniHandleOwnership.TransferLocalRef);
            }
            set {
                const string __id = "j.Ljava/util/Map;";
                // Turns the managed dictionary into a local reference to a Java Map. That
                // reference is released after the field is set.
                IntPtr native_value = global::Android.Runtime.JavaDictionary.ToLocalJniHandle (value);
            	try {
            	    var __v = new JniObjectReference (native_value);
            		_members.InstanceFields.SetValue (__id, this, __v);
            	} finally {
            		global::Android.Runtime.JNIEnv.DeleteLocalRef (native_value);
            	}
            }
        }

        /// <summary>
        /// Gives the base class the Na member table, so lookups resolve against Na's fields and
        /// methods.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers {
            get { return _members; }
        }

        /// <summary>
        /// The class handle the base class uses to tell direct Na instances from subclass
        /// instances.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        /// <summary>
        /// The managed type that virtual calls compare against to choose between virtual and direct
        /// Java dispatch.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java Na object. The transfer value tells whether this wrapper takes
        /// over javaReference.
        /// </summary>
        protected ScanController (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        /// <summary>
        /// Shared by every static and instance member of ScanController. It is built once and
        /// caches IDs by "name.signature" string.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers ("com/galvorio/torrelio/scankit/p/Na", typeof (ScanController));

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/constructor[@name='Na' and count(parameter)=0]"
        [Register (".ctor", "()V", "")]
        unsafe public ScanController ()
            : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Skips creating a Java object when the runtime has already attached this peer to one.
            if (Handle != IntPtr.Zero)
                return;

            try {

                // The no-argument constructor ()V takes no arguments, so null is passed for the
                // argument array.
                var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
                SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=0]"
        [Register ("a", "()Z", "")]
        public unsafe bool CheckReady ()
        {
            // Calls Java a()Z directly. Its Register attribute names no handler, so a managed
            // subclass cannot override it and Na's Java code always runs.
            const string __id = "a.()Z";
            try {
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
                return __rm;
            } finally {
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("a", "(Landroid/content/Context;)Z", "")]
        public unsafe bool CheckContextReady (global::Android.Content.Context? p0)
        {
            // The signature string picks the a overload that takes one Context and returns a
            // boolean. Na has several methods named a, so the full signature is needed to tell
            // them apart.
            const string __id = "a.(Landroid/content/Context;)Z";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	// A null context is passed as a zero handle, so Java receives null.
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                // Keeps the context wrapper, and so its handle, alive until the Java call has
                // returned.
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Named in Build's Register attribute. It creates the delegate for
        /// n_A_Landroid_content_Context_Landroid_os_Bundle_ once and reuses it.
        /// </summary>
        static Delegate GetA_Landroid_content_Context_Landroid_os_Bundle_Handler ()
        {
            if (cb_a_Landroid_content_Context_Landroid_os_Bundle_ == null)
                cb_a_Landroid_content_Context_Landroid_os_Bundle_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_A_Landroid_content_Context_Landroid_os_Bundle_);
            return cb_a_Landroid_content_Context_Landroid_os_Bundle_;
        }

        /// <summary>
        /// Java-to-managed path for a(Context,Bundle). Both incoming references are borrowed
        /// (DoNotTransfer), and the result goes back to Java as a new local reference.
        /// </summary>
        static IntPtr n_A_Landroid_content_Context_Landroid_os_Bundle_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanController __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
            global::Android.OS.Bundle? p1 = global::Java.Lang.Object.GetObject<global::Android.OS.Bundle> (native_p1, JniHandleOwnership.DoNotTransfer);
            // The null-forgiving operator only quiets the nullable warning. A null Java context
            // still reaches Build as null.
            global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? __ret = __this.Build (p0!, p1);
            return JNIEnv.ToLocalJniHandle (__ret);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=2 and parameter[1][@type='android.content.Context'] and parameter[2][@type='android.os.Bundle']]"
        [Register ("a", "(Landroid/content/Context;Landroid/os/Bundle;)Lcom/galvorio/torrelio/scankit/p/Ma;", "GetA_Landroid_content_Context_Landroid_os_Bundle_Handler")]
        public virtual unsafe global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? Build (global::Android.Content.Context? p0, global::Android.OS.Bundle? p1)
        {
            // The Java return type is Ma, which appears here as StringBridge. The returned local
            // reference is handed to that wrapper with TransferLocalRef.
            const string __id = "a.(Landroid/content/Context;Landroid/os/Bundle;)Lcom/galvorio/torrelio/scankit/p/Ma;";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            	__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod (__id, this, __args);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (p0);
                GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.scankit.p.Ma']]"
        [Register ("a", "(Lcom/galvorio/torrelio/scankit/p/Ma;)V", "")]
        public unsafe void Attach (global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? p0)
        {
            // Direct call to a(Ma)V. It has no handler, so managed subclasses cannot override it.
            // A null argument reaches Java as null.
            const string __id = "a.(Lcom/galvorio/torrelio/scankit/p/Ma;)V";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            	_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=2 and parameter[1][@type='com.galvorio.torrelio.scankit.p.Ma'] and parameter[2][@type='long']]"
        [Register ("a", "(Lcom/galvorio/torrelio/scankit/p/Ma;J)V", "")]
        public unsafe void AttachWithTimeout (global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? p0, long p1)
        {
            // Calls a(Ma,J)V. The long is passed by value in the second slot and needs no release,
            // so only p0 is kept alive.
            const string __id = "a.(Lcom/galvorio/torrelio/scankit/p/Ma;J)V";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            	__args [1] = new JniArgumentValue (p1);
            	_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Named in Register's attribute. It creates the delegate for n_A_Ljava_lang_String_ once
        /// and reuses it.
        /// </summary>
        static Delegate GetA_Ljava_lang_String_Handler ()
        {
            if (cb_a_Ljava_lang_String_ == null)
                cb_a_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_A_Ljava_lang_String_);
            return cb_a_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to a(String). GetString with DoNotTransfer copies the text
        /// without freeing the caller's reference. A Java null becomes a null managed string.
        /// </summary>
        static void n_A_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanController __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Register (p0!);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("a", "(Ljava/lang/String;)V", "GetA_Ljava_lang_String_Handler")]
        public virtual unsafe void Register (string? p0)
        {
            // Calls Java a(String)V virtually. The string is sent as a new local reference that is
            // always deleted afterwards.
            const string __id = "a.(Ljava/lang/String;)V";

            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	__args [0] = new JniArgumentValue (native_p0);
            	_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
            	JNIEnv.DeleteLocalRef (native_p0);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='a' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.LinkedHashMap']]"
        [Register ("a", "(Ljava/lang/String;Ljava/util/LinkedHashMap;)V", "")]
        public unsafe void RegisterWithParams (string? p0, global::Java.Util.LinkedHashMap? p1)
        {
            // Calls a(String,LinkedHashMap)V directly. The string needs a new local reference, but
            // the LinkedHashMap is already a Java object, so its handle is passed as is.
            const string __id = "a.(Ljava/lang/String;Ljava/util/LinkedHashMap;)V";

            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            	__args [0] = new JniArgumentValue (native_p0);
            	__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : p1.Handle);
            	_members.InstanceMethods.InvokeNonvirtualVoidMethod (__id, this, __args);
            } finally {
            	// Only the string reference was created here, so only it is deleted. The map just
            	// needs to stay reachable until the call returns.
            	JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p1);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='b' and count(parameter)=0]"
        [Register ("b", "()Lcom/galvorio/torrelio/scankit/p/Na;", "")]
        public static unsafe global::Com.Galvorio.Torrelio.Scankit.Core.ScanController GetDefault ()
        {
            // Calls static Java method b()Na. The result is wrapped with TransferLocalRef, and a
            // Java null comes back as null despite the non-nullable return type.
            const string __id = "b.()Lcom/galvorio/torrelio/scankit/p/Na;";
            try {
                var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
                return global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
            }
        }

        /// <summary>
        /// Named in CanStart's attribute. It creates the delegate for n_B_Landroid_content_Context_
        /// once and reuses it.
        /// </summary>
        static Delegate GetB_Landroid_content_Context_Handler ()
        {
            if (cb_b_Landroid_content_Context_ == null)
                cb_b_Landroid_content_Context_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_Z) n_B_Landroid_content_Context_);
            return cb_b_Landroid_content_Context_;
        }

        /// <summary>
        /// Entry point for Java calls to b(Context). It looks up the borrowed context, calls
        /// CanStart, and returns its boolean directly to Java.
        /// </summary>
        static bool n_B_Landroid_content_Context_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanController __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Android.Content.Context? p0 = global::Java.Lang.Object.GetObject<global::Android.Content.Context> (native_p0, JniHandleOwnership.DoNotTransfer);
            return __this.CanStart (p0!);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='b' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
        [Register ("b", "(Landroid/content/Context;)Z", "GetB_Landroid_content_Context_Handler")]
        public virtual unsafe bool CanStart (global::Android.Content.Context? p0)
        {
            // Java method b(Context)Z has the same parameter list as a(Context)Z. The method name
            // in the signature string is what picks this one.
            const string __id = "b.(Landroid/content/Context;)Z";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod (__id, this, __args);
                return __rm;
            } finally {
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Named in Detach's attribute. It creates the delegate for
        /// n_B_Lcom_galvorio_torrelio_scankit_p_Ma_ once and reuses it.
        /// </summary>
        static Delegate GetB_Lcom_galvorio_torrelio_scankit_p_Ma_Handler ()
        {
            if (cb_b_Lcom_galvorio_torrelio_scankit_p_Ma_ == null)
                cb_b_Lcom_galvorio_torrelio_scankit_p_Ma_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_B_Lcom_galvorio_torrelio_scankit_p_Ma_);
            return cb_b_Lcom_galvorio_torrelio_scankit_p_Ma_;
        }

        /// <summary>
        /// Entry point for Java calls to b(Ma). It wraps the borrowed argument as a StringBridge
        /// and calls Detach, reaching any managed override.
        /// </summary>
        static void n_B_Lcom_galvorio_torrelio_scankit_p_Ma_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanController __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? p0 = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge> (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Detach (p0!);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='b' and count(parameter)=1 and parameter[1][@type='com.galvorio.torrelio.scankit.p.Ma']]"
        [Register ("b", "(Lcom/galvorio/torrelio/scankit/p/Ma;)V", "GetB_Lcom_galvorio_torrelio_scankit_p_Ma_Handler")]
        public virtual unsafe void Detach (global::Com.Galvorio.Torrelio.Scankit.Core.StringBridge? p0)
        {
            // Virtual call to b(Ma)V, the overridable partner of the non-virtual Attach overloads,
            // which use a(Ma).
            const string __id = "b.(Lcom/galvorio/torrelio/scankit/p/Ma;)V";

            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : p0.Handle);
            	_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
                GC.KeepAlive (p0);
            }
        }

        /// <summary>
        /// Named in Unregister's attribute. It creates the delegate for n_B_Ljava_lang_String_ once
        /// and reuses it.
        /// </summary>
        static Delegate GetB_Ljava_lang_String_Handler ()
        {
            if (cb_b_Ljava_lang_String_ == null)
                cb_b_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_B_Ljava_lang_String_);
            return cb_b_Ljava_lang_String_;
        }

        /// <summary>
        /// Entry point for Java calls to b(String). It copies the borrowed string and calls
        /// Unregister.
        /// </summary>
        static void n_B_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
        {
            global::Com.Galvorio.Torrelio.Scankit.Core.ScanController __this = global::Java.Lang.Object.GetObject<global::Com.Galvorio.Torrelio.Scankit.Core.ScanController> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
            string? p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
            __this.Unregister (p0!);
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.galvorio.torrelio.scankit.p']/class[@name='Na']/method[@name='b' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("b", "(Ljava/lang/String;)V", "GetB_Ljava_lang_String_Handler")]
        public virtual unsafe void Unregister (string? p0)
        {
            // Calls Java b(String)V virtually. The local string reference is created before the
            // try and always deleted in finally.
            const string __id = "b.(Ljava/lang/String;)V";

            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
            	JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            	__args [0] = new JniArgumentValue (native_p0);
            	_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
            } finally {
            	JNIEnv.DeleteLocalRef (native_p0);
            }
        }
    }
}
