/*
 * Builds a device identifier from the platform model name and a serial read through JNI from a
 * system service. When the serial can't be obtained, it falls back to ERRORID.
 */
using System;
using System.Text;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Lang;

namespace Alnotor.IntegrationsLib.Bluebird
{
    public static class BluebirdHelper
    {
        public static string GetModelAndCode (Context context)
        {
            string serial = "ERRORID";
            try
            {
                // Handles both a null serial and any exception during the lookup, such as the
                // service class not existing. Example: model X1 then gives X1-ERRORID.
                serial = GetBluebirdSerial(context) ?? "ERRORID";
            }
            catch (System.Exception ex)
            {
                Log.Write(ex);
            }
            string model = Android.OS.Build.Model;

            return $"{model}-{serial}";
        }


        private static string GetBluebirdSerial(Context context)
        {
            //Documentation for this method: https://cstore.bluebirdgroup.com/document/develop/v2/Universal_SDK_Developer_Guide_v1.5_EN.pdf (Use the function reference)

            var settingManager = context.GetSystemService(Class.ForName("com.bluebird.system.SettingManager"));

            if (settingManager != null)
            {
                // Calls the Java method getDeviceSerial through JNI. TransferLocalRef hands the
                // returned local reference to GetString, which releases it after reading.
                return JNIEnv.GetString(JNIEnv.CallObjectMethod(settingManager.Handle, JNIEnv.GetMethodID(JNIEnv.GetObjectClass(settingManager.Handle), "getDeviceSerial", "()Ljava/lang/String;")), JniHandleOwnership.TransferLocalRef);
            }
            Log.Write("SettingManager service not available, couldn't get the serial", Log.LogType.Error);
            return null;  
     }
    }
}
