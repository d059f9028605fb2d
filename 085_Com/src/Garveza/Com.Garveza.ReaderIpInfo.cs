/*
 * Wraps a Java object that holds a reader's network settings, four strings and an integer port, so
 * managed code can build one and read its fields through JNI. The constructor converts each string
 * to a Java reference, allocates and binds the Java object, then frees those references. Each
 * getter has three parts: a public method that calls the Java method virtually, a static n_
 * callback through which Java can reach a managed override, and a Get...Handler that builds that
 * callback's delegate once and caches it in the matching cb_ field.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;

namespace Com.Garveza
{
    [Register("com/garveza/ReaderIpInfo", DoNotGenerateAcw = true)]
    public partial class ReaderIpInfo : Java.Lang.Object
    {
        /// <summary>
        /// Shared JNI registry for this class; the constructor and every getter look up their Java
        /// method here by name and signature.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/garveza/ReaderIpInfo", typeof(ReaderIpInfo));

        /// <summary>
        /// Callback delegate caches, filled lazily by the handler methods and kept in static fields
        /// so each delegate stays reachable while Java may call it.
        /// </summary>
        static Delegate cb_GateWay;
        static Delegate cb_IP;
        static Delegate cb_Mac;
        static Delegate cb_Port;
        static Delegate cb_Subnet;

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

        /// <summary>
        /// Wraps an existing Java object, such as one returned from another Java call, without
        /// constructing a new one.
        /// </summary>
        protected ReaderIpInfo(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// The four strings and the port reach the Java constructor by position, in signature
        /// order, so swapping two string arguments would not be caught here.
        /// </summary>
        [Register(".ctor", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V", "")]
        public unsafe ReaderIpInfo(string rip, string rmac, string rsubnet, string rmack, int rport) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            const string __id = "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;I)V";
            // Returns early when the peer was already bound during a Java-side construction, which
            // avoids creating a second Java object.
            if (Handle != IntPtr.Zero)
                return;
            // All four references are created before the try block, so the finally block can
            // delete each one even if construction throws.
            IntPtr native_rip = JNIEnv.NewString(rip);
            IntPtr native_rmac = JNIEnv.NewString(rmac);
            IntPtr native_rsubnet = JNIEnv.NewString(rsubnet);
            IntPtr native_rmack = JNIEnv.NewString(rmack);
            try
            {
                // Five stack-allocated argument slots: the four string references, then the port
                // as a plain int.
                JniArgumentValue* __args = stackalloc JniArgumentValue[5];
                __args[0] = new JniArgumentValue(native_rip);
                __args[1] = new JniArgumentValue(native_rmac);
                __args[2] = new JniArgumentValue(native_rsubnet);
                __args[3] = new JniArgumentValue(native_rmack);
                __args[4] = new JniArgumentValue(rport);
                var __r = _members.InstanceMethods.StartCreateInstance(__id, GetType(), __args);
                // Binding the handle before FinishCreateInstance lets callbacks made by the Java
                // constructor find this managed object.
                SetHandle(__r.Handle, JniHandleOwnership.TransferLocalRef);
                _members.InstanceMethods.FinishCreateInstance(__id, this, __args);
            }
            finally
            {
                // Local references are a limited JNI resource, so each string reference is freed
                // once the constructor call has returned.
                JNIEnv.DeleteLocalRef(native_rip);
                JNIEnv.DeleteLocalRef(native_rmac);
                JNIEnv.DeleteLocalRef(native_rsubnet);
                JNIEnv.DeleteLocalRef(native_rmack);
            }
        }

        /// <summary>
        /// Creates the GateWay callback delegate on first request and returns the cached instance
        /// after that.
        /// </summary>
        static Delegate GetGateWayHandler()
        {
            if (cb_GateWay == null)
                cb_GateWay = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_GateWay));
            return cb_GateWay;
        }

        /// <summary>
        /// Java calls this when GateWay is overridden in managed code; it looks up the peer without
        /// taking ownership of Java's reference and returns the result as a new Java string.
        /// </summary>
        static IntPtr n_GateWay(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderIpInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.GateWay());
        }

        [Register("GateWay", "()Ljava/lang/String;", "GetGateWayHandler")]
        public virtual unsafe string GateWay()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("GateWay.()Ljava/lang/String;", this, null);
            return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetIPHandler()
        {
            if (cb_IP == null)
                cb_IP = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_IP));
            return cb_IP;
        }

        static IntPtr n_IP(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderIpInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.IP());
        }

        [Register("IP", "()Ljava/lang/String;", "GetIPHandler")]
        public virtual unsafe string IP()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("IP.()Ljava/lang/String;", this, null);
            return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetMacHandler()
        {
            if (cb_Mac == null)
                cb_Mac = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Mac));
            return cb_Mac;
        }

        static IntPtr n_Mac(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderIpInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Mac());
        }

        [Register("Mac", "()Ljava/lang/String;", "GetMacHandler")]
        public virtual unsafe string Mac()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("Mac.()Ljava/lang/String;", this, null);
            return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }

        static Delegate GetPortHandler()
        {
            if (cb_Port == null)
                cb_Port = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_I(n_Port));
            return cb_Port;
        }

        /// <summary>
        /// The port goes back as a raw int, so unlike the string callbacks, nothing is allocated
        /// for Java to take over.
        /// </summary>
        static int n_Port(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderIpInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.Port();
        }

        [Register("Port", "()I", "GetPortHandler")]
        public virtual unsafe int Port()
        {
            // Returns the int from the Java Port method directly, with no reference to release.
            return _members.InstanceMethods.InvokeVirtualInt32Method("Port.()I", this, null);
        }

        static Delegate GetSubnetHandler()
        {
            if (cb_Subnet == null)
                cb_Subnet = JNINativeWrapper.CreateDelegate(new _JniMarshal_PP_L(n_Subnet));
            return cb_Subnet;
        }

        static IntPtr n_Subnet(IntPtr jnienv, IntPtr native__this)
        {
            var __this = Java.Lang.Object.GetObject<ReaderIpInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.NewString(__this.Subnet());
        }

        [Register("Subnet", "()Ljava/lang/String;", "GetSubnetHandler")]
        public virtual unsafe string Subnet()
        {
            var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod("Subnet.()Ljava/lang/String;", this, null);
            // GetString copies the Java string into a managed one and releases the local reference
            // through TransferLocalRef.
            return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
        }
    }
}
