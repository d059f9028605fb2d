/*
 * Exposes operations of the Java SerialReader class to managed code, and lets managed subclasses
 * override them so that calls made from Java reach the override. An operation has up to three
 * parts. The public virtual method packs its arguments into JNI values and invokes the Java method
 * through _members. A static n_ callback is what Java calls into when a managed override exists. A
 * static Get…Handler builds that callback's delegate once and caches it in a static cb_ field,
 * which every instance shares. The Register attribute on each public method names the Java method,
 * its JNI signature and the handler, tying the parts together. Object arguments travel as JNI
 * handles, with null sent as a zero handle; byte arrays are copied into fresh Java arrays and
 * copied back afterwards, so writes made on the far side survive the call.
 */
using System;
using Com.Thingmagic;
using Android.Runtime;
using Java.Lang;
using Java.Interop;

namespace Com.Thingmagic {
    public partial class SerialReader {
        /// <summary>
        /// Calls the Java connect method with no arguments. GetConnectHandler, further down,
        /// supplies the callback Java uses when a managed subclass overrides this. Because the call
        /// goes through InvokeVirtualVoidMethod, an override that calls base.Connect reaches the
        /// Java implementation instead of calling itself again.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("connect", "()V", "GetConnectHandler")]
        public override unsafe void Connect()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod ("connect.()V", this, null);
        }

        /// <summary>
        /// Creates the delegate for n_CmdSetRegion on the first request and stores it in the cb_
        /// field, so later requests reuse that one delegate. The _JniMarshal_PPL_V cast fixes the
        /// native shape: environment pointer, object pointer, one object reference and no return
        /// value. CreateDelegate adds the runtime's exception handling for calls that arrive from
        /// Java.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdSetRegion_Lcom_thingmagic_Reader_Region_Handler ()
        {
            if (cb_cmdSetRegion_Lcom_thingmagic_Reader_Region_ == null)
                cb_cmdSetRegion_Lcom_thingmagic_Reader_Region_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetRegion_Lcom_thingmagic_Reader_Region_);
            return cb_cmdSetRegion_Lcom_thingmagic_Reader_Region_;
        }

        /// <summary>
        /// Java reaches this when the object is backed by a managed subclass. It finds the managed
        /// peer for the Java this and for the Region argument, then dispatches through the virtual
        /// CmdSetRegion so the override runs. DoNotTransfer leaves both handles owned by the Java
        /// caller, because they belong to the current native frame and must not be freed here.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdSetRegion_Lcom_thingmagic_Reader_Region_ (IntPtr jnienv, IntPtr native__this, IntPtr native_region)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var region = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Reader.Region> (native_region, JniHandleOwnership.DoNotTransfer);
            // A zero native_region has already become a null region at this point and is passed on
            // unchecked.
            __this.CmdSetRegion (region);
        }

        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdSetReaderConfiguration", "(Lcom/thingmagic/SerialReader$Configuration;Ljava/lang/Object;)V", "GetCmdSetReaderConfiguration_Lcom_thingmagic_SerialReader_Configuration_Ljava_lang_Object_Handler")]
        public virtual unsafe void CmdSetReaderConfiguration (global::Com.Thingmagic.SerialReader.Configuration key, global::Java.Lang.Object value)
        {
            // The try/finally exists for the KeepAlive calls. Once Handle has been read, nothing
            // else refers to key or value, so the collector could otherwise reclaim a wrapper and
            // release its Java reference while the JNI call is still using the handle.
            try {
                // The two slots live on the stack, so there is nothing to free. Their order must
                // match the parameter order in the JNI signature: key first, then value.
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                // A null key is sent as a zero handle, which Java receives as null. The cast to
                // Java.Lang.Object is what exposes the peer's Handle.
                __args [0] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
                __args [1] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
                // The member string is the Java name, a dot and the exact JNI signature. If it
                // does not match the Java declaration, the method lookup fails at run time rather
                // than at compile time.
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetReaderConfiguration.(Lcom/thingmagic/SerialReader$Configuration;Ljava/lang/Object;)V", this, __args);
            } finally {
                // Keeps key reachable until the Java call has returned, or has thrown.
                GC.KeepAlive (key);
                GC.KeepAlive (value);
            }
        }

        /// <summary>
        /// Same pattern as CmdSetReaderConfiguration, with a single Region reference; a null region
        /// reaches Java as null.
        /// </summary>
        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdSetRegion", "(Lcom/thingmagic/Reader$Region;)V", "GetCmdSetRegion_Lcom_thingmagic_Reader_Region_Handler")]
        public virtual unsafe void CmdSetRegion (global::Com.Thingmagic.Reader.Region region)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetRegion.(Lcom/thingmagic/Reader$Region;)V", this, __args);
            } finally {
                // Runs even when the Java method throws, so region stays alive for the whole call
                // in every case.
                GC.KeepAlive (region);
            }
        }

        /// <summary>
        /// The _JniMarshal_PPLZ_V shape adds a JNI boolean after the Region reference. The delegate
        /// is built once and cached in its cb_ field like the others.
        /// </summary>
        static Delegate GetCmdSetRegionLbt_Lcom_thingmagic_Reader_Region_ZHandler ()
        {
            if (cb_cmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z == null)
                cb_cmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_V) n_CmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z);
            return cb_cmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z;
        }

        /// <summary>
        /// The bool lbt arrives by value and needs no peer lookup; only the this pointer and the
        /// region reference are mapped to managed objects.
        /// </summary>
        static void n_CmdSetRegionLbt_Lcom_thingmagic_Reader_Region_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_region, bool lbt)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var region = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.Reader.Region> (native_region, JniHandleOwnership.DoNotTransfer);
            __this.CmdSetRegionLbt (region, lbt);
        }

        [global::Android.Runtime.RegisterAttribute ("cmdSetRegionLbt", "(Lcom/thingmagic/Reader$Region;Z)V", "GetCmdSetRegionLbt_Lcom_thingmagic_Reader_Region_ZHandler")]
        public virtual unsafe void CmdSetRegionLbt (global::Com.Thingmagic.Reader.Region region, bool lbt)
        {
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [2];
                __args [0] = new JniArgumentValue ((region == null) ? IntPtr.Zero : ((global::Java.Lang.Object) region).Handle);
                // A primitive goes into its slot directly, which is why only region needs a
                // KeepAlive in the finally block.
                __args [1] = new JniArgumentValue (lbt);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetRegionLbt.(Lcom/thingmagic/Reader$Region;Z)V", this, __args);
            } finally {
                GC.KeepAlive (region);
            }
        }

        /// <summary>
        /// Caches the callback delegate for the two-int CmdSetTxRxPorts signature, described by
        /// _JniMarshal_PPII_V.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdSetTxRxPorts_IIHandler ()
        {
            if (cb_cmdSetTxRxPorts_II == null)
                cb_cmdSetTxRxPorts_II = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPII_V) n_CmdSetTxRxPorts_II);
            return cb_cmdSetTxRxPorts_II;
        }

        /// <summary>
        /// Both ports are plain ints, so only the this pointer needs a peer lookup before the
        /// virtual call.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdSetTxRxPorts_II (IntPtr jnienv, IntPtr native__this, int txPort, int rxPort)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CmdSetTxRxPorts (txPort, rxPort);
        }

        /// <summary>
        /// Both arguments are ints passed by value, so there is no managed object to keep alive and
        /// no try/finally is needed. The ports are forwarded unchanged, with no range check on this
        /// side.
        /// </summary>
        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdSetTxRxPorts", "(II)V", "GetCmdSetTxRxPorts_IIHandler")]
        public virtual unsafe void CmdSetTxRxPorts (int txPort, int rxPort)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [2];
            __args [0] = new JniArgumentValue (txPort);
            __args [1] = new JniArgumentValue (rxPort);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetTxRxPorts.(II)V", this, __args);
        }

        /// <summary>
        /// Caches the callback for CmdSetUserMode, which takes one UserMode reference.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_Handler ()
        {
            if (cb_cmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_ == null)
                cb_cmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_CmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_);
            return cb_cmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_;
        }

        /// <summary>
        /// Maps the Java UserMode argument to its managed peer, or to null for a zero handle, and
        /// dispatches to the possibly overridden CmdSetUserMode.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_mode)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var mode = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.UserMode> (native_mode, JniHandleOwnership.DoNotTransfer);
            __this.CmdSetUserMode (mode);
        }

        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdSetUserMode", "(Lcom/thingmagic/SerialReader$UserMode;)V", "GetCmdSetUserMode_Lcom_thingmagic_SerialReader_UserMode_Handler")]
        public virtual unsafe void CmdSetUserMode (global::Com.Thingmagic.SerialReader.UserMode mode)
        {
            // The guard keeps mode alive until the Java call has finished with its handle.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((mode == null) ? IntPtr.Zero : ((global::Java.Lang.Object) mode).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetUserMode.(Lcom/thingmagic/SerialReader$UserMode;)V", this, __args);
            } finally {
                GC.KeepAlive (mode);
            }
        }

        /// <summary>
        /// Caches the callback for the three-reference CmdSetUserProfile signature, matching
        /// _JniMarshal_PPLLL_V.
        /// </summary>
        static Delegate GetCmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_Handler ()
        {
            if (cb_cmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_ == null)
                cb_cmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_CmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_);
            return cb_cmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_;
        }

        /// <summary>
        /// The three references are mapped one by one, without ownership transfer. Any of them may
        /// be null when Java passed null, and they are handed on to the override without checks.
        /// </summary>
        static void n_CmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_ (IntPtr jnienv, IntPtr native__this, IntPtr native_option, IntPtr native_key, IntPtr native_val)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var option = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.SetUserProfileOption> (native_option, JniHandleOwnership.DoNotTransfer);
            var key = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.ConfigKey> (native_key, JniHandleOwnership.DoNotTransfer);
            var val = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.ConfigValue> (native_val, JniHandleOwnership.DoNotTransfer);
            __this.CmdSetUserProfile (option, key, val);
        }

        [global::Android.Runtime.RegisterAttribute ("cmdSetUserProfile", "(Lcom/thingmagic/SerialReader$SetUserProfileOption;Lcom/thingmagic/SerialReader$ConfigKey;Lcom/thingmagic/SerialReader$ConfigValue;)V", "GetCmdSetUserProfile_Lcom_thingmagic_SerialReader_SetUserProfileOption_Lcom_thingmagic_SerialReader_ConfigKey_Lcom_thingmagic_SerialReader_ConfigValue_Handler")]
        public virtual unsafe void CmdSetUserProfile (global::Com.Thingmagic.SerialReader.SetUserProfileOption option, global::Com.Thingmagic.SerialReader.ConfigKey key, global::Com.Thingmagic.SerialReader.ConfigValue val)
        {
            try {
                // Slot order follows the JNI signature: option, key, then val. Swapping two slots
                // would pass objects of the wrong Java type.
                JniArgumentValue* __args = stackalloc JniArgumentValue [3];
                __args [0] = new JniArgumentValue ((option == null) ? IntPtr.Zero : ((global::Java.Lang.Object) option).Handle);
                __args [1] = new JniArgumentValue ((key == null) ? IntPtr.Zero : ((global::Java.Lang.Object) key).Handle);
                __args [2] = new JniArgumentValue ((val == null) ? IntPtr.Zero : ((global::Java.Lang.Object) val).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetUserProfile.(Lcom/thingmagic/SerialReader$SetUserProfileOption;Lcom/thingmagic/SerialReader$ConfigKey;Lcom/thingmagic/SerialReader$ConfigValue;)V", this, __args);
            } finally {
                // All three peers are kept alive, because each one supplied a handle that the Java
                // call is still reading.
                GC.KeepAlive (option);
                GC.KeepAlive (key);
                GC.KeepAlive (val);
            }
        }

        /// <summary>
        /// Caches the callback for the single-int CmdSetWriteTxPower signature.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdSetWriteTxPower_IHandler ()
        {
            if (cb_cmdSetWriteTxPower_I == null)
                cb_cmdSetWriteTxPower_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdSetWriteTxPower_I);
            return cb_cmdSetWriteTxPower_I;
        }

        /// <summary>
        /// The centidbm value arrives as a plain int and is passed on as it is.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdSetWriteTxPower_I (IntPtr jnienv, IntPtr native__this, int centidbm)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CmdSetWriteTxPower (centidbm);
        }

        /// <summary>
        /// Forwards centidbm to Java unchanged. No scaling or bounds check happens here, so any int
        /// value, including zero or a negative one, reaches the Java method as given.
        /// </summary>
        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdSetWriteTxPower", "(I)V", "GetCmdSetWriteTxPower_IHandler")]
        public virtual unsafe void CmdSetWriteTxPower (int centidbm)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (centidbm);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdSetWriteTxPower.(I)V", this, __args);
        }

        /// <summary>
        /// Caches the callback for CmdTestSendCw, whose only argument is a JNI boolean, as
        /// _JniMarshal_PPZ_V records.
        /// </summary>
        static Delegate GetCmdTestSendCw_ZHandler ()
        {
            if (cb_cmdTestSendCw_Z == null)
                cb_cmdTestSendCw_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPZ_V) n_CmdTestSendCw_Z);
            return cb_cmdTestSendCw_Z;
        }

        /// <summary>
        /// Looks up the managed peer and forwards the on flag to the virtual method.
        /// </summary>
        static void n_CmdTestSendCw_Z (IntPtr jnienv, IntPtr native__this, bool on)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CmdTestSendCw (on);
        }

        /// <summary>
        /// The on flag is the only argument and is passed by value, so no KeepAlive is needed.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cmdTestSendCw", "(Z)V", "GetCmdTestSendCw_ZHandler")]
        public virtual unsafe void CmdTestSendCw (bool on)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (on);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdTestSendCw.(Z)V", this, __args);
        }

        /// <summary>
        /// Caches the callback for the single-int CmdTestSendPrbs signature.
        /// </summary>
        static Delegate GetCmdTestSendPrbs_IHandler ()
        {
            if (cb_cmdTestSendPrbs_I == null)
                cb_cmdTestSendPrbs_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdTestSendPrbs_I);
            return cb_cmdTestSendPrbs_I;
        }

        /// <summary>
        /// Dispatches duration unchanged to the possibly overridden CmdTestSendPrbs.
        /// </summary>
        static void n_CmdTestSendPrbs_I (IntPtr jnienv, IntPtr native__this, int duration)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CmdTestSendPrbs (duration);
        }

        /// <summary>
        /// Passes duration to Java as a plain int; any interpretation of the value happens on the
        /// Java side.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cmdTestSendPrbs", "(I)V", "GetCmdTestSendPrbs_IHandler")]
        public virtual unsafe void CmdTestSendPrbs (int duration)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (duration);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdTestSendPrbs.(I)V", this, __args);
        }

        /// <summary>
        /// Caches the callback for the single-int CmdTestSetFrequency signature.
        /// </summary>
        static Delegate GetCmdTestSetFrequency_IHandler ()
        {
            if (cb_cmdTestSetFrequency_I == null)
                cb_cmdTestSetFrequency_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_V) n_CmdTestSetFrequency_I);
            return cb_cmdTestSetFrequency_I;
        }

        /// <summary>
        /// Dispatches frequency unchanged to the possibly overridden CmdTestSetFrequency.
        /// </summary>
        static void n_CmdTestSetFrequency_I (IntPtr jnienv, IntPtr native__this, int frequency)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.CmdTestSetFrequency (frequency);
        }

        /// <summary>
        /// Passes frequency to Java as a plain int, with no conversion or validation here.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("cmdTestSetFrequency", "(I)V", "GetCmdTestSetFrequency_IHandler")]
        public virtual unsafe void CmdTestSetFrequency (int frequency)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue [1];
            __args [0] = new JniArgumentValue (frequency);
            _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdTestSetFrequency.(I)V", this, __args);
        }

        /// <summary>
        /// The _JniMarshal_PP_Z shape takes no arguments beyond the environment and this, and
        /// returns a JNI boolean.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdVerifyImageHandler ()
        {
            if (cb_cmdVerifyImage == null)
                cb_cmdVerifyImage = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_Z) n_CmdVerifyImage);
            return cb_cmdVerifyImage;
        }

        /// <summary>
        /// Returns the override's bool directly as the JNI boolean result.
        /// </summary>
        [System.ObsoleteAttribute]
        static bool n_CmdVerifyImage (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return __this.CmdVerifyImage ();
        }

        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdVerifyImage", "()Z", "GetCmdVerifyImageHandler")]
        public virtual unsafe bool CmdVerifyImage ()
        {
            // The Java boolean comes back as a managed bool. With no arguments, null is passed
            // instead of an argument array.
            return _members.InstanceMethods.InvokeVirtualBooleanMethod ("cmdVerifyImage.()Z", this, null);
        }

        /// <summary>
        /// Caches the callback for the no-argument CmdVersion, which returns an object reference,
        /// as _JniMarshal_PP_L records.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdVersionHandler ()
        {
            if (cb_cmdVersion == null)
                cb_cmdVersion = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_CmdVersion);
            return cb_cmdVersion;
        }

        /// <summary>
        /// ToLocalJniHandle makes a new local reference to the returned VersionInfo, or zero for
        /// null. Java therefore receives a reference that belongs to its own frame, not the one
        /// held by the managed wrapper.
        /// </summary>
        [System.ObsoleteAttribute]
        static IntPtr n_CmdVersion (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CmdVersion ());
        }

        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdVersion", "()Lcom/thingmagic/SerialReader$VersionInfo;", "GetCmdVersionHandler")]
        public virtual unsafe global::Com.Thingmagic.SerialReader.VersionInfo CmdVersion ()
        {
            // TransferLocalRef gives the local reference from the call to the resulting wrapper,
            // which then owns and releases it. If Java returns null, the handle is zero and the
            // method returns null.
            return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.VersionInfo> (_members.InstanceMethods.InvokeVirtualObjectMethod ("cmdVersion.()Lcom/thingmagic/SerialReader$VersionInfo;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
        }

        /// <summary>
        /// Caches the callback for the CmdVersion overload that takes a Message and returns a
        /// VersionInfo reference.
        /// </summary>
        static Delegate GetCmdVersion_Lcom_thingmagic_SerialReader_Message_Handler ()
        {
            if (cb_cmdVersion_Lcom_thingmagic_SerialReader_Message_ == null)
                cb_cmdVersion_Lcom_thingmagic_SerialReader_Message_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_CmdVersion_Lcom_thingmagic_SerialReader_Message_);
            return cb_cmdVersion_Lcom_thingmagic_SerialReader_Message_;
        }

        /// <summary>
        /// Maps the Message argument, runs the override, and returns the result to Java as a fresh
        /// local reference, or zero for null.
        /// </summary>
        static IntPtr n_CmdVersion_Lcom_thingmagic_SerialReader_Message_ (IntPtr jnienv, IntPtr native__this, IntPtr native_m)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var m = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.Message> (native_m, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.CmdVersion (m));
        }

        [global::Android.Runtime.RegisterAttribute ("cmdVersion", "(Lcom/thingmagic/SerialReader$Message;)Lcom/thingmagic/SerialReader$VersionInfo;", "GetCmdVersion_Lcom_thingmagic_SerialReader_Message_Handler")]
        public virtual unsafe global::Com.Thingmagic.SerialReader.VersionInfo CmdVersion (global::Com.Thingmagic.SerialReader.Message m)
        {
            // The returned value is read inside the try, so m is kept alive until the result has
            // been wrapped.
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [1];
                __args [0] = new JniArgumentValue ((m == null) ? IntPtr.Zero : ((global::Java.Lang.Object) m).Handle);
                var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("cmdVersion.(Lcom/thingmagic/SerialReader$Message;)Lcom/thingmagic/SerialReader$VersionInfo;", this, __args);
                // Ownership of the returned local reference moves to the wrapper, so nothing here
                // deletes it.
                return global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader.VersionInfo> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
            } finally {
                GC.KeepAlive (m);
            }
        }

        /// <summary>
        /// The _JniMarshal_PPIIIILI_V shape is four ints, a byte array reference and one more int,
        /// in the same order as the Java parameters.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdWriteFlash_IIIIarrayBIHandler ()
        {
            if (cb_cmdWriteFlash_IIIIarrayBI == null)
                cb_cmdWriteFlash_IIIIarrayBI = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPIIIILI_V) n_CmdWriteFlash_IIIIarrayBI);
            return cb_cmdWriteFlash_IIIIarrayBI;
        }

        /// <summary>
        /// GetArray copies the Java byte array into a new managed array. After the override runs,
        /// CopyArray writes the managed contents back into native_data, so bytes the override
        /// changed reach the Java caller. A null Java array yields null data, and the copy-back is
        /// skipped.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdWriteFlash_IIIIarrayBI (IntPtr jnienv, IntPtr native__this, int sector, int address, int password, int length, IntPtr native_data, int offset)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var data = (byte[]) JNIEnv.GetArray (native_data, JniHandleOwnership.DoNotTransfer, typeof (byte));
            __this.CmdWriteFlash (sector, address, password, length, data, offset);
            if (data != null)
                JNIEnv.CopyArray (data, native_data);
        }

        /// <summary>
        /// The flash parameters are passed through unchanged. Only data needs marshaling, and
        /// length and offset are not checked against its size on this side.
        /// </summary>
        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdWriteFlash", "(IIII[BI)V", "GetCmdWriteFlash_IIIIarrayBIHandler")]
        public virtual unsafe void CmdWriteFlash (int sector, int address, int password, int length, byte[] data, int offset)
        {
            // NewArray copies data into a new Java byte[] and returns a local reference. Java
            // works on that copy, not on the managed array.
            IntPtr native_data = JNIEnv.NewArray (data);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [6];
                __args [0] = new JniArgumentValue (sector);
                __args [1] = new JniArgumentValue (address);
                __args [2] = new JniArgumentValue (password);
                __args [3] = new JniArgumentValue (length);
                __args [4] = new JniArgumentValue (native_data);
                __args [5] = new JniArgumentValue (offset);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdWriteFlash.(IIII[BI)V", this, __args);
            } finally {
                // After the call the Java array is copied back into data, even if Java threw. For
                // example, with data = {1,2,3,4}, a Java write of 9 at index 0 leaves data as
                // {9,2,3,4}. The local reference is deleted after the copy; when data is null, the
                // block is skipped.
                if (data != null) {
                    JNIEnv.CopyArray (native_data, data);
                    JNIEnv.DeleteLocalRef (native_data);
                }
                GC.KeepAlive (data);
            }
        }

        /// <summary>
        /// The _JniMarshal_PPILZIL_V shape is an int, the EPC byte array, a boolean, an int and the
        /// filter reference.
        /// </summary>
        [System.ObsoleteAttribute]
        static Delegate GetCmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_Handler ()
        {
            if (cb_cmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_ == null)
                cb_cmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPILZIL_V) n_CmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_);
            return cb_cmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_;
        }

        /// <summary>
        /// The epc bytes are copied into a managed array for the override and copied back
        /// afterwards, so in-place changes reach Java. The filter is mapped through the ITagFilter
        /// interface.
        /// </summary>
        [System.ObsoleteAttribute]
        static void n_CmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, int timeout, IntPtr native_epc, bool @lock, int accessPassword, IntPtr native_filter)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var epc = (byte[]) JNIEnv.GetArray (native_epc, JniHandleOwnership.DoNotTransfer, typeof (byte));
            var filter = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_filter, JniHandleOwnership.DoNotTransfer);
            __this.CmdWriteTagEpc (timeout, epc, @lock, accessPassword, filter);
            if (epc != null)
                JNIEnv.CopyArray (epc, native_epc);
        }

        [System.ObsoleteAttribute ("deprecated")]
        [global::Android.Runtime.RegisterAttribute ("cmdWriteTagEpc", "(I[BZILcom/thingmagic/TagFilter;)V", "GetCmdWriteTagEpc_IarrayBZILcom_thingmagic_TagFilter_Handler")]
        public virtual unsafe void CmdWriteTagEpc (int timeout, byte[] epc, bool @lock, int accessPassword, global::Com.Thingmagic.ITagFilter filter)
        {
            // The EPC bytes are copied into a new Java array before the call; the Java method sees
            // only that copy.
            IntPtr native_epc = JNIEnv.NewArray (epc);
            try {
                JniArgumentValue* __args = stackalloc JniArgumentValue [5];
                __args [0] = new JniArgumentValue (timeout);
                __args [1] = new JniArgumentValue (native_epc);
                __args [2] = new JniArgumentValue (@lock);
                __args [3] = new JniArgumentValue (accessPassword);
                // A null filter is sent as a zero handle, so Java receives null for it.
                __args [4] = new JniArgumentValue ((filter == null) ? IntPtr.Zero : ((global::Java.Lang.Object) filter).Handle);
                _members.InstanceMethods.InvokeVirtualVoidMethod ("cmdWriteTagEpc.(I[BZILcom/thingmagic/TagFilter;)V", this, __args);
            } finally {
                // Copies any Java-side changes back into epc, then frees the local array
                // reference; both steps are skipped for a null epc.
                if (epc != null) {
                    JNIEnv.CopyArray (native_epc, epc);
                    JNIEnv.DeleteLocalRef (native_epc);
                }
                GC.KeepAlive (epc);
                GC.KeepAlive (filter);
            }
        }

        /// <summary>
        /// Supplies the callback named in Connect's Register attribute, creating its delegate on
        /// first use.
        /// </summary>
        static Delegate GetConnectHandler ()
        {
            if (cb_connect == null)
                cb_connect = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Connect);
            return cb_connect;
        }

        /// <summary>
        /// Dispatches a Java-side connect call to the managed Connect, so a managed override runs.
        /// </summary>
        static void n_Connect (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Connect ();
        }

        /// <summary>
        /// Supplies the callback named in Destroy's Register attribute, creating its delegate on
        /// first use.
        /// </summary>
        static Delegate GetDestroyHandler ()
        {
            if (cb_destroy == null)
                cb_destroy = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_Destroy);
            return cb_destroy;
        }

        /// <summary>
        /// Dispatches a Java-side destroy call to the managed Destroy, so a managed override runs.
        /// </summary>
        static void n_Destroy (IntPtr jnienv, IntPtr native__this)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            __this.Destroy ();
        }

        /// <summary>
        /// Calls the Java destroy method. As with Connect, InvokeVirtualVoidMethod keeps an
        /// override's call to base from coming back to the override.
        /// </summary>
        [global::Android.Runtime.RegisterAttribute ("destroy", "()V", "GetDestroyHandler")]
        public override unsafe void Destroy ()
        {
            _members.InstanceMethods.InvokeVirtualVoidMethod ("destroy.()V", this, null);
        }

        /// <summary>
        /// Caches the callback for ExecuteTagOp, which takes two references and returns one, as
        /// _JniMarshal_PPLL_L records.
        /// </summary>
        static Delegate GetExecuteTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_Handler ()
        {
            if (cb_executeTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_ == null)
                cb_executeTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLL_L) n_ExecuteTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_);
            return cb_executeTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_;
        }

        /// <summary>
        /// Maps tagOP and target to their managed peers, either of which may be null. It runs
        /// ExecuteTagOp and hands its result back to Java as a new local reference, or zero for
        /// null.
        /// </summary>
        static IntPtr n_ExecuteTagOp_Lcom_thingmagic_TagOp_Lcom_thingmagic_TagFilter_ (IntPtr jnienv, IntPtr native__this, IntPtr native_tagOP, IntPtr native_target)
        {
            var __this = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.SerialReader> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
            var tagOP = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.TagOp> (native_tagOP, JniHandleOwnership.DoNotTransfer);
            var target = global::Java.Lang.Object.GetObject<global::Com.Thingmagic.ITagFilter> (native_target, JniHandleOwnership.DoNotTransfer);
            return JNIEnv.ToLocalJniHandle (__this.ExecuteTagOp (tagOP, target));
        }
	}
}
