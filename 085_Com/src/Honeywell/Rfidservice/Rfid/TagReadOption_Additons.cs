/*
 * Supplies the bodies of TagReadOption's properties. Each getter and setter is a direct JNI call
 * on the Java object, with no value held on the managed side, so each read of the base getter
 * returns what Java holds at that moment. The Register attribute on each accessor ties it to its
 * Java method name and signature, and to the handler factory in the other part of the class, so
 * those handler names have to match the factory names there. Getters call the Java is-prefixed
 * boolean methods or getStopPercent, and setters call the matching set methods.
 */
using System;
using Java.Interop;
using Com.Honeywell.Rfidservice.Rfid;
using Android.Runtime;

namespace Com.Honeywell.Rfidservice.Rfid
{
    public partial class TagReadOption : global::Java.Lang.Object
    {
        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isAntennaId' and count(parameter)=0]"
        public virtual unsafe bool AntennaId
        {
            // The attribute sits on the accessor, not the property, because getter and setter map
            // to two separate Java methods.
            [Register("isAntennaId", "()Z", "GetIsAntennaIdHandler")]
            get
            {
                const string __id = "isAntennaId.()Z";

                // Calls isAntennaId with no arguments; each read is a fresh JNI call, since
                // nothing is cached here.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setAntennaId", "(Z)V", "GetSetAntennaId_ZHandler")]
            set
            {
                const string __id = "setAntennaId.(Z)V";

                // One stack slot holds the bool, converted to a Java boolean. Primitive arguments
                // need no KeepAlive and no reference cleanup.
                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isData' and count(parameter)=0]"
        public virtual unsafe bool Data
        {
            [Register("isData", "()Z", "GetIsDataHandler")]
            get
            {
                const string __id = "isData.()Z";

                // The Boolean invoke matches the ()Z signature; a different return type would need
                // a different Invoke method.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setData", "(Z)V", "GetSetData_ZHandler")]
            set
            {
                const string __id = "setData.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Void invoke matches (Z)V; nothing comes back, so a failure on the Java side
                // surfaces only as an exception.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isFrequency' and count(parameter)=0]"
        public virtual unsafe bool Frequency
        {
            [Register("isFrequency", "()Z", "GetIsFrequencyHandler")]
            get
            {
                const string __id = "isFrequency.()Z";

                // Reads isFrequency on the Java object, non-virtually when this is a managed
                // subclass.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setFrequency", "(Z)V", "GetSetFrequency_ZHandler")]
            set
            {
                const string __id = "setFrequency.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Writes the flag through setFrequency; reading Frequency afterwards asks Java
                // again.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isProtocol' and count(parameter)=0]"
        public virtual unsafe bool Protocol
        {
            [Register("isProtocol", "()Z", "GetIsProtocolHandler")]
            get
            {
                const string __id = "isProtocol.()Z";

                // Calls isProtocol; the result is whatever the Java object currently holds.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setProtocol", "(Z)V", "GetSetProtocol_ZHandler")]
            set
            {
                const string __id = "setProtocol.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Sends the new Protocol value to setProtocol in a single slot.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isReadCount' and count(parameter)=0]"
        public virtual unsafe bool ReadCount
        {
            [Register("isReadCount", "()Z", "GetIsReadCountHandler")]
            get
            {
                const string __id = "isReadCount.()Z";

                // Calls isReadCount with a null argument pointer, as a zero-argument method
                // requires.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setReadCount", "(Z)V", "GetSetReadCount_ZHandler")]
            set
            {
                const string __id = "setReadCount.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Passes the ReadCount flag to setReadCount.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isRssi' and count(parameter)=0]"
        public virtual unsafe bool Rssi
        {
            [Register("isRssi", "()Z", "GetIsRssiHandler")]
            get
            {
                const string __id = "isRssi.()Z";

                // Reads the Rssi flag from isRssi.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setRssi", "(Z)V", "GetSetRssi_ZHandler")]
            set
            {
                const string __id = "setRssi.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Writes the Rssi flag through setRssi.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='getStopPercent' and count(parameter)=0]"
        public virtual unsafe int StopPercent
        {
            [Register("getStopPercent", "()I", "GetGetStopPercentHandler")]
            get
            {
                const string __id = "getStopPercent.()I";

                var __rm = _members.InstanceMethods.InvokeVirtualInt32Method(__id, this, null);
                return __rm;
            }
            [Register("setStopPercent", "(I)V", "GetSetStopPercent_IHandler")]
            set
            {
                const string __id = "setStopPercent.(I)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // The int goes to setStopPercent without any range check here, so any limits are
                // whatever the Java method enforces.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell.rfidservice.rfid']/class[@name='TagReadOption']/method[@name='isTimestamp' and count(parameter)=0]"
        public virtual unsafe bool Timestamp
        {
            [Register("isTimestamp", "()Z", "GetIsTimestampHandler")]
            get
            {
                const string __id = "isTimestamp.()Z";

                // Reads isTimestamp, the last of the boolean getters.
                var __rm = _members.InstanceMethods.InvokeVirtualBooleanMethod(__id, this, null);
                return __rm;
            }
            [Register("setTimestamp", "(Z)V", "GetSetTimestamp_ZHandler")]
            set
            {
                const string __id = "setTimestamp.(Z)V";

                var __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                // Writes the Timestamp flag through setTimestamp.
                _members.InstanceMethods.InvokeVirtualVoidMethod(__id, this, __args);
            }
        }
    }
}
