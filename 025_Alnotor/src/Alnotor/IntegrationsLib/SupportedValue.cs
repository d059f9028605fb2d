/*
 * Wraps the two kinds of Java supported-value objects that Parameters.GetSupportedValues chooses
 * by enum name. The abstract base has no members, so callers test for SupportedValueDiscrete or
 * SupportedValueRange and cast. Each subclass keeps the Java object and resolves its getter method
 * IDs once in its constructor, from that object's class.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Alnotor.Warehouse.Compact.Core;

namespace Alnotor.IntegrationsLib
{
    /// <summary>
    /// Empty base type; only the subclasses expose data.
    /// </summary>
    public abstract class SupportedValue
    {
    }

    public class SupportedValueDiscrete : SupportedValue
    {
        private Java.Lang.Object _objSupportedValue;

        private IntPtr _pMethodGetFriendlyNames = IntPtr.Zero;
        private IntPtr _pMethodGetStringizedList = IntPtr.Zero;

        internal SupportedValueDiscrete(Java.Lang.Object objSupportedValue)
        {
            _objSupportedValue = objSupportedValue;

            // Both getters are declared to return java.util.ArrayList; the signatures must match
            // the Java class exactly or the lookup fails here.
            _pMethodGetFriendlyNames = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getFriendlyNames", "()Ljava/util/ArrayList;");
            _pMethodGetStringizedList = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getStringizedList", "()Ljava/util/ArrayList;");
        }

        public IList<string> GetFriendlyNames()
        {
            // FromJniHandle takes ownership of the returned local reference, and each call fetches
            // a new list from Java.
            return JavaList<string>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objSupportedValue.Handle, _pMethodGetFriendlyNames), JniHandleOwnership.TransferLocalRef);
        }

        public IList<string> GetStringizedList()
        {
            return JavaList<string>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objSupportedValue.Handle, _pMethodGetStringizedList), JniHandleOwnership.TransferLocalRef);
        }
    }

    public class SupportedValueRange : SupportedValue
    {
        private Java.Lang.Object _objSupportedValue;

        private IntPtr _pMethodGetLo = IntPtr.Zero;
        private IntPtr _pMethodGetHi = IntPtr.Zero;
        private IntPtr _pMethodGetStep = IntPtr.Zero;

        internal SupportedValueRange(Java.Lang.Object objSupportedValue)
        {
            _objSupportedValue = objSupportedValue;

            // The three int getters are resolved together. Their values are read from Java on
            // every call and are not cached here.
            _pMethodGetLo = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getLo", "()I");
            _pMethodGetHi = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getHi", "()I");
            _pMethodGetStep = Android.Runtime.JNIEnv.GetMethodID(_objSupportedValue.Class.Handle, "getStep", "()I");
        }

        public int GetLo()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetLo);
        }

        public int GetHi()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetHi);
        }

        public int GetStep()
        {
            return Android.Runtime.JNIEnv.CallIntMethod(_objSupportedValue.Handle, _pMethodGetStep);
        }
    }
}
