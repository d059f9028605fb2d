/*
 * Wraps a Java scanner-parameters object and calls its methods through JNI. The constructor looks
 * up every method ID once from the runtime class of the given object. Each public method packs its
 * string arguments into a JValue array and calls the matching Java method on the held handle.
 * Returned local references are wrapped with TransferLocalRef, so the wrapper takes them over.
 * GetSupportedValues reads an enum field to choose a discrete or range wrapper, and the held
 * object is exposed internally so Scanner.SetParameters can hand it back to Java.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;
using Alnotor.Warehouse.Compact.Core;

namespace Alnotor.IntegrationsLib
{
    public class Parameters
    {
        private IntPtr _pMethodParametersIsParameterSupported = IntPtr.Zero;
        private IntPtr _pMethodParametersSetValueAsString = IntPtr.Zero;
        private IntPtr _pMethodParametersGetSupportedParameters = IntPtr.Zero;
        private IntPtr _pMethodParametersGetParameterName = IntPtr.Zero;
        private IntPtr _pMethodParametersGetValue = IntPtr.Zero;
        private IntPtr _pMethodParametersGetSupportedValues = IntPtr.Zero;
        private IntPtr _pMethodParametersGetValueAsString = IntPtr.Zero;

        /// <summary>
        /// The Java object that every call in this class targets; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        Java.Lang.Object _objParameters;
        /// <summary>
        /// Internal accessor that Scanner.SetParameters uses to pass the wrapped Java object back
        /// to the scanner.
        /// </summary>
        internal Java.Lang.Object Object
        {
            get { return _objParameters; }
        }

        internal Parameters(Java.Lang.Object objParameters)
        {
            _objParameters = objParameters;

            // Method IDs are resolved against the runtime class of the passed object, so that
            // class must declare these exact names and JNI signatures. A missing method makes
            // GetMethodID fail here in the constructor rather than at the first call.
            _pMethodParametersIsParameterSupported = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "isParameterSupported", "(Ljava/lang/String;)Z");
            _pMethodParametersSetValueAsString = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "setValueAsString", "(Ljava/lang/String;Ljava/lang/String;)V");
            _pMethodParametersGetSupportedParameters = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getSupportedParameters", "(Ljava/lang/String;)Ljava/util/List;");
            _pMethodParametersGetParameterName = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getParameterName", "(Ljava/lang/String;)Ljava/lang/String;");
            _pMethodParametersGetValue = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getValue", "(Ljava/lang/String;)Ljava/lang/Object;");
            _pMethodParametersGetSupportedValues = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getSupportedValues", "(Ljava/lang/String;)Lcom/motorolasolutions/emdk/scanning/SupportedValue;");
            _pMethodParametersGetValueAsString = Android.Runtime.JNIEnv.GetMethodID(_objParameters.Class.Handle, "getValueAsString", "(Ljava/lang/String;)Ljava/lang/String;");
        }

        public bool IsParameterSupported(string strParameter)
        {
            // Each call allocates a new Java string for the name, and the JValue order must match
            // the JNI signature.
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            return Android.Runtime.JNIEnv.CallBooleanMethod(_objParameters.Handle, _pMethodParametersIsParameterSupported, jParams);
        }

        public void SetValueAsString(string strParameter, string strValue)
        {
            // Arguments go as name and then value, matching the (String,String)V signature.
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)), new JValue(new Java.Lang.String(strValue)) };
            Android.Runtime.JNIEnv.CallVoidMethod(_objParameters.Handle, _pMethodParametersSetValueAsString, jParams);
        }

        public IList<string> GetSupportedParameters(string strParameter)
        {
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            // FromJniHandle wraps the returned java.util.List as an IList of strings and takes
            // ownership of the local reference.
            return JavaList<string>.FromJniHandle(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetSupportedParameters, jParams), JniHandleOwnership.TransferLocalRef);
        }

        public string GetParameterName(string strParameter)
        {
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            // The local reference is wrapped with TransferLocalRef so it is released with the
            // wrapper, and ToString then gives the Java string's text.
            return new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetParameterName, jParams), JniHandleOwnership.TransferLocalRef).ToString();
        }

        public Java.Lang.Object GetValue(string strParameter)
        {
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            // The result is returned untyped, so callers must JavaCast it to the concrete Java
            // type they expect.
            return new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetValue, jParams), JniHandleOwnership.TransferLocalRef);
        }

        public SupportedValue GetSupportedValues(string strParameter)
        {
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            // The raw handle is checked before any wrapping, so a null from Java gives null here
            // without creating a wrapper.
            IntPtr pObjectSupportedValueOrNull = Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetSupportedValues, jParams);
            if (pObjectSupportedValueOrNull == IntPtr.Zero)
                return null;

            Java.Lang.Object objSupportedValue = new Java.Lang.Object(pObjectSupportedValueOrNull, JniHandleOwnership.TransferLocalRef);

            // The kind of value is read straight from the _SVType field. Its name and enum type
            // signature must match the Java class exactly.
            IntPtr fieldID = Android.Runtime.JNIEnv.GetFieldID(objSupportedValue.Class.Handle, "_SVType", "Lcom/motorolasolutions/emdk/scanning/SupportedValue$SupportedValueType;");
            // The field holds a Java enum. Casting it to Enum and calling Name() gives the
            // constant's name, for example "RANGE", which the switch below matches.
            string strSVType = new Java.Lang.Object(Android.Runtime.JNIEnv.GetObjectField(objSupportedValue.Handle, fieldID), JniHandleOwnership.TransferLocalRef).JavaCast<Java.Lang.Enum>().Name();

            // Only "DISCRETE" and "RANGE" are mapped, and any other name returns null, so callers
            // get null both for a null Java result and for an unmapped kind. The chosen subclass
            // keeps objSupportedValue for its later calls.
            switch (strSVType)
            {
                case "DISCRETE":
                    return new SupportedValueDiscrete(objSupportedValue);
                case "RANGE":
                    return new SupportedValueRange(objSupportedValue);
                default:
                    return null;
            }
        }

        public string GetValueAsString(string strParameter)
        {
            JValue[] jParams = new JValue[] { new JValue(new Java.Lang.String(strParameter)) };
            // This follows the same path as GetParameterName but uses the getValueAsString method
            // ID.
            return new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(_objParameters.Handle, _pMethodParametersGetValueAsString, jParams), JniHandleOwnership.TransferLocalRef).ToString();
        }
    }
}
