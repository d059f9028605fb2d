/*
 * Binds an abstract Java callback class with five void notifications so that .NET code can
 * subclass it. Each notification has three parts. A static handler getter builds and caches a
 * delegate, a static n_ entry point finds the managed peer of the Java object and calls its
 * virtual method, and the public virtual method by default calls the Java method with the same
 * name and signature. HoneyCallbackInvoker supplies a concrete type for wrapping Java instances,
 * because HoneyCallback itself is abstract.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Honeywell
{
    [Register("com/honeywell/HoneyCallback", DoNotGenerateAcw = true)]
    public abstract class HoneyCallback : Java.Lang.Object
    {
        /// <summary>
        /// There is one static cached delegate per callback, created on first request; later
        /// requests reuse it across all instances.
        /// </summary>
        static Delegate cb_onInventoryBegin;
        static Delegate cb_onInventoryStop;
        static Delegate cb_onModeSwitch_I;
        static Delegate cb_onScanBegin;
        static Delegate cb_onScanStop;

        /// <summary>
        /// Keyed by the Java class name. InvokeVirtualVoidMethod uses it to look up each method by
        /// name plus signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/honeywell/HoneyCallback", typeof(HoneyCallback));

        internal static IntPtr class_ref
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override IntPtr ThresholdClass
        {
            get { return _members.JniPeerType.PeerReference.Handle; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }

        protected HoneyCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Registered against the Java constructor that takes no arguments, ()V.
        /// </summary>
        [Register(".ctor", "()V", "")]
        public unsafe HoneyCallback() : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a handle is already present, the peer is being bound to an existing Java object
            // and no new Java instance is made.
            if (Handle != IntPtr.Zero)
                return;

            // Creates the Java object for the runtime type given by GetType(). A null argument
            // list means the constructor takes no arguments.
            var __r = _members.InstanceMethods.StartCreateInstance("()V", GetType(), null);
            SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
            _members.InstanceMethods.FinishCreateInstance("()V", this, null);
        }

        // HoneyCallback.onInventoryBegin
        static Delegate GetOnInventoryBeginHandler()
        {
            // Builds the delegate for n_OnInventoryBegin only while the cache is empty.
            if (cb_onInventoryBegin == null)
                cb_onInventoryBegin = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_OnInventoryBegin));
            return cb_onInventoryBegin;
        }

        static void n_OnInventoryBegin(IntPtr jnienv, IntPtr native__this)
        {
            // Finds the managed peer of the Java object without taking ownership, so a managed
            // override of OnInventoryBegin runs.
            var __this = Java.Lang.Object.GetObject<HoneyCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnInventoryBegin();
        }

        /// <summary>
        /// The third Register argument names the handler getter above. This ties Java's
        /// onInventoryBegin to n_OnInventoryBegin and, through it, to any override of this method.
        /// </summary>
        [Register("onInventoryBegin", "()V", "GetOnInventoryBeginHandler")]
        public virtual unsafe void OnInventoryBegin()
        {
            const string __id = "onInventoryBegin.()V";
            // Without an override, the call goes to the Java onInventoryBegin; null means no
            // arguments.
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }

        // HoneyCallback.onInventoryStop
        static Delegate GetOnInventoryStopHandler()
        {
            if (cb_onInventoryStop == null)
                cb_onInventoryStop = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_OnInventoryStop));
            return cb_onInventoryStop;
        }

        static void n_OnInventoryStop(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<HoneyCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnInventoryStop();
        }

        [Register("onInventoryStop", "()V", "GetOnInventoryStopHandler")]
        public virtual unsafe void OnInventoryStop()
        {
            const string __id = "onInventoryStop.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }

        // HoneyCallback.onModeSwitch
        static Delegate GetOnModeSwitch_IHandler()
        {
            if (cb_onModeSwitch_I == null)
                cb_onModeSwitch_I = JNINativeWrapper.CreateDelegate(new _JniMarshal_PPI_V(n_OnModeSwitch_I));
            return cb_onModeSwitch_I;
        }

        /// <summary>
        /// currentMode is passed through unchanged as a Java int.
        /// </summary>
        static void n_OnModeSwitch_I(IntPtr jnienv, IntPtr native__this, int currentMode)
        {
            var __this = Java.Lang.Object.GetObject<HoneyCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnModeSwitch(currentMode);
        }

        [Register("onModeSwitch", "(I)V", "GetOnModeSwitch_IHandler")]
        public virtual unsafe void OnModeSwitch(Int32 currentMode)
        {
            const string __id = "onModeSwitch.(I)V";
            // A single int argument slot holds currentMode, which matches the (I)V signature.
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(currentMode);
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
        }

        // HoneyCallback.onScanBegin
        static Delegate GetOnScanBeginHandler()
        {
            if (cb_onScanBegin == null)
                cb_onScanBegin = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_OnScanBegin));
            return cb_onScanBegin;
        }

        static void n_OnScanBegin(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<HoneyCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnScanBegin();
        }

        [Register("onScanBegin", "()V", "GetOnScanBeginHandler")]
        public virtual unsafe void OnScanBegin()
        {
            // The id string joins the Java method name and its JNI signature with a dot.
            const string __id = "onScanBegin.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }

        // HoneyCallback.onScanStop
        static Delegate GetOnScanStopHandler()
        {
            if (cb_onScanStop == null)
                cb_onScanStop = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_V(n_OnScanStop));
            return cb_onScanStop;
        }

        static void n_OnScanStop(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<HoneyCallback>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.OnScanStop();
        }

        [Register("onScanStop", "()V", "GetOnScanStopHandler")]
        public virtual unsafe void OnScanStop()
        {
            const string __id = "onScanStop.()V";
            _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, null);
        }
    }

    /// <summary>
    /// Registered for the same Java class as HoneyCallback.
    /// </summary>
    [Register("com/honeywell/HoneyCallback", DoNotGenerateAcw = true)]
    internal class HoneyCallbackInvoker : HoneyCallback
    {
        /// <summary>
        /// A separate _members keyed to the invoker type, which ThresholdType returns.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/honeywell/HoneyCallback", typeof(HoneyCallbackInvoker));

        /// <summary>
        /// Only wraps a handle it is given; this class has no constructor that creates a Java
        /// object.
        /// </summary>
        public HoneyCallbackInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get { return _members; }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override Type ThresholdType
        {
            get { return _members.ManagedPeerType; }
        }
    }
}
