namespace Com.Garveza
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']"
    [global::Android.Runtime.Register("com/garveza/QuickModeOption", DoNotGenerateAcw = true)]
    public class QuickModeOption : global::Java.Lang.Object
    {
        // Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/field[@name='ishandlmodefor1200']"
        [global::Android.Runtime.Register("ishandlmodefor1200")]
        public bool Ishandlmodefor1200
        {
            get
            {
                // Nothing is cached on the managed side, so every read crosses JNI and returns the
                // Java field's current value.
                return _members.InstanceFields.GetBooleanValue("ishandlmodefor1200.Z", this);
            }

            set
            {
                _members.InstanceFields.SetValue("ishandlmodefor1200.Z", this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/field[@name='isHeartbeat']"
        [global::Android.Runtime.Register("isHeartbeat")]
        public bool IsHeartbeat
        {
            get
            {
                return _members.InstanceFields.GetBooleanValue("isHeartbeat.Z", this);
            }

            set
            {
                _members.InstanceFields.SetValue("isHeartbeat.Z", this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/field[@name='stoppercent']"
        [global::Android.Runtime.Register("stoppercent")]
        public int Stoppercent
        {
            get
            {
                // The int is passed through exactly as stored in Java; no range is enforced on
                // this side.
                return _members.InstanceFields.GetInt32Value("stoppercent.I", this);
            }

            set
            {
                _members.InstanceFields.SetValue("stoppercent.I", this, value);
            }
        }

        // Metadata.xml XPath field reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/field[@name='tmf']"
        [global::Android.Runtime.Register("tmf")]
        public global::Com.Garveza.TagMetaFlags Tmf
        {
            get
            {
                const string __id = "tmf.Lcom/garveza/TagMetaFlags;";
                
                // The returned reference is local, so it is handed to GetObject with
                // TransferLocalRef, which gives the managed wrapper ownership of it.
                var __rm = _members.InstanceFields.GetObjectValue(__id, this);
                return global::Java.Lang.Object.GetObject<global::Com.Garveza.TagMetaFlags>(__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef)!;
            }

            set
            {
                const string __id = "tmf.Lcom/garveza/TagMetaFlags;";

                // A local reference exists only for the duration of the write; the finally block
                // deletes it even when SetValue throws, so repeated sets do not pile up local
                // references.
                var __v = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try {
                    _members.InstanceFields.SetValue(__id, this, new global::Java.Interop.JniObjectReference (__v));
                } finally {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__v);
                }
            }
        }

        /// <summary>
        /// Static lookup cache for com/garveza/QuickModeOption; all field and method calls in
        /// this class resolve their IDs through it.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/garveza/QuickModeOption", typeof(QuickModeOption));

        /// <summary>
        /// Java class handle, looked up once through _members.
        /// </summary>
        internal static global::System.IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps a Java reference that already exists; transfer says whether that reference is
        /// owned or only borrowed.
        /// </summary>
        protected QuickModeOption(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/constructor[@name='QuickModeOption' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe QuickModeOption()
            : base(
                   (global::System.IntPtr)0,
                   global::Android.Runtime.JniHandleOwnership.DoNotTransfer
            )
        {
            // Skipped when the base constructor already bound a Java object, so this constructor
            // creates at most one Java instance per peer.
            if (Handle != (global::System.IntPtr)0)
                return;
    
            const string __id = "()V";
            global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), null);
            // Attached before FinishCreateInstance because that step needs this peer's handle.
            SetHandle(o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }

        /// <summary>
        /// Built once on the first request and reused for every later registration.
        /// </summary>
        static global::System.Delegate? cb_getcmdotpion;
#pragma warning disable 0169
        static global::System.Delegate GetGetcmdotpionHandler()
        {
            if (cb_getcmdotpion == null)
                cb_getcmdotpion = global::Android.Runtime.JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_Getcmdotpion));
            return cb_getcmdotpion;
        }
#pragma warning restore 0169

        /// <summary>
        /// Entry point for calls arriving from Java. native__this is resolved to its managed peer
        /// with DoNotTransfer because the reference belongs to the JNI call. The virtual
        /// Getcmdotpion then runs, so a C# override takes effect.
        /// </summary>
        static int n_Getcmdotpion(global::System.IntPtr jnienv, global::System.IntPtr native__this)
        {
            return global::Java.Lang.Object.GetObject<global::Com.Garveza.QuickModeOption>(jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!.Getcmdotpion();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.garveza']/class[@name='QuickModeOption']/method[@name='getcmdotpion' and count(parameter)=0]"
        [global::Android.Runtime.Register("getcmdotpion", "()I", "GetGetcmdotpionHandler")]
        public virtual unsafe int Getcmdotpion()
        {
            const string __id = "getcmdotpion.()I";
            
            // No arguments are passed, hence null; the Java int comes back unchanged.
            var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
            return __rm;
        }
    }
}
