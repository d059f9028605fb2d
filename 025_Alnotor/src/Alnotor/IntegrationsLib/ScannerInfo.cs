/*
 * Reads the defaultScanner and friendlyName fields of a Java scanner-info object through JNI.
 * Field IDs are looked up on every property read and nothing is cached, so each read returns the
 * Java object's current field value.
 */
using System;
using System.Text;

using Android.Runtime;
using Alnotor.Warehouse.Compact.Core;

namespace Alnotor.IntegrationsLib
{
    public class ScannerInfo
    {
        private Java.Lang.Object _objScannerInfo;

        internal ScannerInfo(Java.Lang.Object objScannerInfo)
        {
            _objScannerInfo = objScannerInfo;
        }

        public bool IsDefaultScanner
        {
            get
            {
                IntPtr fieldID = JNIEnv.GetFieldID(_objScannerInfo.Class.Handle, "defaultScanner", "Z");
                return JNIEnv.GetBooleanField(_objScannerInfo.Handle, fieldID);
            }
        }

        public string FriendlyName
        {
            get
            {
                IntPtr fieldID = JNIEnv.GetFieldID(_objScannerInfo.Class.Handle, "friendlyName", "Ljava/lang/String;");
                // GetString converts the Java string and releases the local reference through
                // TransferLocalRef.
                return JNIEnv.GetString(JNIEnv.GetObjectField(_objScannerInfo.Handle, fieldID), JniHandleOwnership.TransferLocalRef);
            }
        }
    }
}
