// ReSharper disable InconsistentNaming
using Android.Runtime;

namespace Com.Thingmagic
{
    [global::Android.Runtime.Register("com/thingmagic/TagAuthentication", DoNotGenerateAcw=true)]
    public abstract class TagAuthentication : global::Java.Lang.Object
    {
        /// <summary>
        /// Keyed on the Java class com/thingmagic/TagAuthentication and the abstract managed type;
        /// TagAuthenticationInvoker keeps its own table for the same Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/thingmagic/TagAuthentication", typeof (TagAuthentication));

        internal static global::System.IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        /// <summary>
        /// Wraps an existing Java TagAuthentication; transfer tells the base class whether it takes
        /// over javaReference.
        /// </summary>
        protected TagAuthentication (global::System.IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [global::Android.Runtime.Register(".ctor", "()V", "")]
        public unsafe TagAuthentication () : base (global::System.IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // Uses the Java no-argument constructor, so null is passed where the other bindings
            // pass an argument array.
            const string __id = "()V";

            // A nonzero Handle means this object is already bound to a Java instance, so no second
            // one is created.
            if (Handle != global::System.IntPtr.Zero)
                return;

            // StartCreateInstance returns a local reference that SetHandle takes over before
            // FinishCreateInstance, which is passed this, completes creation.
            var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
            SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance (__id, this, null);
        }
    }

    [global::Android.Runtime.Register("com/thingmagic/TagAuthentication", DoNotGenerateAcw=true)]
    internal class TagAuthenticationInvoker : TagAuthentication
    {
        public TagAuthenticationInvoker (global::System.IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
        {
        }

        /// <summary>
        /// Its own table, keyed on the invoker type, so ThresholdType below reports
        /// TagAuthenticationInvoker; ThresholdClass is inherited and names the same Java class.
        /// </summary>
        static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/thingmagic/TagAuthentication", typeof (TagAuthenticationInvoker));

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
    }
}
