/*
 * Binds the Java class com/garveza/ParamsList to a managed peer that exposes only a parameterless
 * constructor. Every JNI lookup goes through the static _members cache. The threshold overrides
 * pass this class's Java class handle and managed type to the Java.Lang.Object base. Constructing
 * from C# creates the Java object and attaches its handle, while the protected constructor wraps a
 * reference that already exists.
 */
namespace Com.Garveza
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.garveza']/class[@name='ParamsList']"
    [global::Android.Runtime.Register("com/garveza/ParamsList", DoNotGenerateAcw = true)]
    public class ParamsList : global::Java.Lang.Object
    {
        /// <summary>
        /// Caches the JNI class and member lookups for com/garveza/ParamsList; the type string
        /// must match the Java class name exactly or every member call fails at runtime.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers("com/garveza/ParamsList", typeof(ParamsList));

        /// <summary>
        /// Java class handle for com/garveza/ParamsList, read from the cached peer type; it is the
        /// same value that ThresholdClass returns.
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
        /// Wraps an existing Java reference; transfer decides whether this peer takes over that
        /// reference or only borrows it.
        /// </summary>
        protected ParamsList(global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        // Metadata.xml XPath constructor reference: path="/api/package[@name='com.garveza']/class[@name='ParamsList']/constructor[@name='ParamsList' and count(parameter)=0]"
        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe ParamsList()
            : base(
                   (global::System.IntPtr)0,
                   global::Android.Runtime.JniHandleOwnership.DoNotTransfer
            )
        {
            // A nonzero handle means the base constructor already bound this peer to a Java
            // object, so creating a second Java object is skipped.
            if (Handle != (global::System.IntPtr)0)
                return;
    
            const string __id = "()V";
            global::Java.Interop.JniObjectReference o = _members.InstanceMethods.StartCreateInstance(__id, this.GetType(), null);
            // The Java object must be attached before FinishCreateInstance, which works on this
            // peer; TransferLocalRef gives the peer ownership of the local reference returned by
            // StartCreateInstance.
            SetHandle(o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance(__id, this, null);
        }
    }
}
