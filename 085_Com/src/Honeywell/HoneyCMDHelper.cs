/*
 * Gives C# code access to a Java class's command codes, mode numbers, static string, UUID and list
 * fields, and static helper methods that build byte-array commands and format bytes. Every member
 * reaches Java through the shared _members object. That object resolves the Java class by its JNI
 * name and finds each field and method by name plus type signature. Field properties read or write
 * the Java static field on every access and keep no managed copy. Methods copy managed arguments
 * into new Java arrays or strings, invoke the Java static method and convert the result back.
 * Then, in finally blocks, they copy array contents back into the caller's array and release every
 * local reference they created.
 */
using Android.Runtime;
using Java.Interop;
using Java.Util;
using System;
using System.Collections.Generic;
using System.Text;

namespace Com.Honeywell
{
    /// <summary>
    /// <para>honeywell card UUID declaration and command assembly class. </para>
    /// </summary>
    /// <remarks>
    /// <para>honeywell card UUID declaration and command assembly class. </para>
    /// </remarks>
    [global::Android.Runtime.Register("com/honeywell/HoneyCMDHelper", DoNotGenerateAcw = true)]
    public class HoneyCMDHelper : global::Java.Lang.Object
    {
        /// <summary>
        /// Single lookup table for the Java class, built once when the type is initialised. Every
        /// static field descriptor and method key below is resolved against it, so the JNI class
        /// name here must name the same class as the Register attribute on the type.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/honeywell/HoneyCMDHelper", typeof(HoneyCMDHelper));

        /// <summary>
        /// JNI handle of the Java class itself, for code in this assembly that issues raw JNI calls
        /// against it. It returns the same handle as ThresholdClass.
        /// </summary>
        internal static IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// These const values are compiled into callers by value, so reading them makes no JNI
        /// call. They are sbyte because Java bytes are signed. Comparing one with an element of a
        /// byte[] needs unchecked((byte)x), because converting a negative constant to byte without
        /// unchecked is a compile error in C#.
        /// </summary>
        [Register("HONEY_CMD_BEEPER")]
        public const sbyte HoneyCmdBeeper = (sbyte)0;

        [Register("HONEY_CMD_BLE_FOTA")]
        public const sbyte HoneyCmdBleFota = (sbyte)1;

        /// <summary>
        /// Negative because Java bytes are signed. In a byte[] the same bit pattern reads as -16 +
        /// 256 = 240, which unchecked((byte)HoneyCmdLedBlink) yields.
        /// </summary>
        [Register("HONEY_CMD_LED_BLINK")]
        public const sbyte HoneyCmdLedBlink = (sbyte)-16;

        [Register("HONEY_CMD_READ_FLASH")]
        public const sbyte HoneyCmdReadFlash = (sbyte)3;

        [Register("HONEY_CMD_WRITE_FLASH")]
        public const sbyte HoneyCmdWriteFlash = (sbyte)2;

        /// <summary>
        /// The same sign rule as HoneyCmdLedBlink applies when this is compared with unsigned byte
        /// values.
        /// </summary>
        [Register("HONEY_HEAD")]
        public const sbyte HoneyHead = (sbyte)-86;

        /// <summary>
        /// Plain int values, unlike the sbyte command codes above. No method in this class takes a
        /// mode argument, so callers use them on their own.
        /// </summary>
        [Register("MODE_RFID")]
        public const int ModeRfid = 0;

        [Register("MODE_SCANNER")]
        public const int ModeScanner = 1;

        /// <summary>
        /// Reads the Java static String field anew on each get. The returned C# string is a fresh
        /// conversion, so only the setter changes the Java field; changing a local copy does not.
        /// </summary>
        [Register("ACTION_HONEY_BEGIN_INVENTORY")]
        public static string ActionHoneyBeginInventory
        {
            get
            {
                // The descriptor is the field name, a dot, then the JNI type signature.
                // TransferLocalRef lets GetString release the local reference that the field read
                // produced.
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("ACTION_HONEY_BEGIN_INVENTORY.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // NewString makes a Java string held by a local reference. The finally block
                // deletes it even when SetValue throws, because JNI local reference slots are
                // limited and otherwise stay taken until the calling frame returns.
                IntPtr __dest = JNIEnv.NewString(value);
                try
                {
                    // The Java field keeps its own reference to the string, so deleting the local
                    // one afterwards does not free the value just stored.
                    _members.StaticFields.SetValue("ACTION_HONEY_BEGIN_INVENTORY.Ljava/lang/String;", new JniObjectReference(__dest));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same read-on-get and write-on-set pattern as ActionHoneyBeginInventory, against its own
        /// field descriptor.
        /// </summary>
        [Register("ACTION_HONEY_BEGIN_SCAN")]
        public static string ActionHoneyBeginScan
        {
            get
            {
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("ACTION_HONEY_BEGIN_SCAN.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // A null value passes a null reference to NewString. The DeleteLocalRef in finally
                // still runs for it.
                IntPtr __dest = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("ACTION_HONEY_BEGIN_SCAN.Ljava/lang/String;", new JniObjectReference(__dest));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Another static String field handled with the same JNI get and set sequence; the
        /// descriptor string must keep the exact field name.
        /// </summary>
        [Register("ACTION_HONEY_MODE_SWITCH")]
        public static string ActionHoneyModeSwitch
        {
            get
            {
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("ACTION_HONEY_MODE_SWITCH.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("ACTION_HONEY_MODE_SWITCH.Ljava/lang/String;", new JniObjectReference(__dest));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same string field pattern. Each get costs a JNI field read plus a string conversion, so
        /// callers in a loop may hold the result.
        /// </summary>
        [Register("ACTION_HONEY_STOP_INVENTORY")]
        public static string ActionHoneyStopInventory
        {
            get
            {
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("ACTION_HONEY_STOP_INVENTORY.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("ACTION_HONEY_STOP_INVENTORY.Ljava/lang/String;", new JniObjectReference(__dest));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Last of the string fields; it follows the same pattern and the same rules for releasing
        /// references.
        /// </summary>
        [Register("ACTION_HONEY_STOP_SCAN")]
        public static string ActionHoneyStopScan
        {
            get
            {
                return JNIEnv.GetString(_members.StaticFields.GetObjectValue("ACTION_HONEY_STOP_SCAN.Ljava/lang/String;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = JNIEnv.NewString(value);
                try
                {
                    _members.StaticFields.SetValue("ACTION_HONEY_STOP_SCAN.Ljava/lang/String;", new JniObjectReference(__dest));
                }
                finally
                {
                    JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Returns a managed wrapper for the Java UUID currently stored in the static field. It
        /// reads the field on every call, so a value set from elsewhere is seen on the next read.
        /// </summary>
        [Register("UUID_BATTERY_LEVEL")]
        public static global::Java.Util.UUID UuidBatteryLevel
        {
            get
            {
                // GetObject builds or looks up the managed peer for the handle. TransferLocalRef
                // hands it the local reference from the field read to release.
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_BATTERY_LEVEL.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // ToLocalJniHandle gives a local reference to the Java object behind value. It is
                // deleted after SetValue, while the static field keeps its own reference to the
                // UUID.
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_BATTERY_LEVEL.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// UUID field handled like UuidBatteryLevel. The property name keeps the spelling of the
        /// Java field name in its descriptor.
        /// </summary>
        [Register("UUID_BATTERY_SEVICE")]
        public static global::Java.Util.UUID UuidBatterySevice
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_BATTERY_SEVICE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_BATTERY_SEVICE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID get and set pattern. The descriptor ends in Ljava/util/UUID; so that the field
        /// lookup matches the Java field type.
        /// </summary>
        [Register("UUID_DEVICE_INFO_SERVICE")]
        public static global::Java.Util.UUID UuidDeviceInfoService
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_DEVICE_INFO_SERVICE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_DEVICE_INFO_SERVICE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern against its own Java field name.
        /// </summary>
        [Register("UUID_HANDLER_BATTERY_CHARGE_CYCLE")]
        public static global::Java.Util.UUID UuidHandlerBatteryChargeCycle
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_BATTERY_CHARGE_CYCLE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_BATTERY_CHARGE_CYCLE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern; set replaces the Java field's value for every later reader, not only
        /// for this caller.
        /// </summary>
        [Register("UUID_HANDLER_BATTERY_TEMPERATURE")]
        public static global::Java.Util.UUID UuidHandlerBatteryTemperature
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_BATTERY_TEMPERATURE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_BATTERY_TEMPERATURE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern, read and written through _members.StaticFields.
        /// </summary>
        [Register("UUID_HANDLER_BTN")]
        public static global::Java.Util.UUID UuidHandlerBtn
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_BTN.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_BTN.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern; each get returns a wrapper whose underlying Java object is whatever
        /// the field holds at that moment.
        /// </summary>
        [Register("UUID_HANDLER_FACTORY_TEST")]
        public static global::Java.Util.UUID UuidHandlerFactoryTest
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_FACTORY_TEST.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_FACTORY_TEST.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern against the field named in the Register attribute.
        /// </summary>
        [Register("UUID_HANDLER_HW_VERSION")]
        public static global::Java.Util.UUID UuidHandlerHwVersion
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_HW_VERSION.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_HW_VERSION.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern; the setter releases its temporary reference in finally, as the others
        /// do.
        /// </summary>
        [Register("UUID_HANDLER_SW_VERSION")]
        public static global::Java.Util.UUID UuidHandlerSwVersion
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HANDLER_SW_VERSION.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HANDLER_SW_VERSION.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern for this field.
        /// </summary>
        [Register("UUID_HONEY_FLASH_OPT_RESULT")]
        public static global::Java.Util.UUID UuidHoneyFlashOptResult
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HONEY_FLASH_OPT_RESULT.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HONEY_FLASH_OPT_RESULT.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Unlike the UUID fields, this field is typed as a Java List. The getter wraps it as a
        /// non-generic IList, so elements come back as object and need a cast by the caller.
        /// </summary>
        [Register("UUID_HONEY_READ_LIST")]
        public static global::System.Collections.IList UuidHoneyReadList
        {
            get
            {
                // The descriptor's type part, Ljava/util/List;, must match the Java field's
                // declared type, not the element type.
                return global::Android.Runtime.JavaList.FromJniHandle(_members.StaticFields.GetObjectValue("UUID_HONEY_READ_LIST.Ljava/util/List;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                // JavaList.ToLocalJniHandle turns the managed IList into a Java list reference so
                // that it fits the List-typed field. The local reference is released afterwards in
                // finally.
                IntPtr __dest = global::Android.Runtime.JavaList.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HONEY_READ_LIST.Ljava/util/List;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// UUID field using the same pattern as the other UUID properties.
        /// </summary>
        [Register("UUID_HONEY_RESPONSE")]
        public static global::Java.Util.UUID UuidHoneyResponse
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HONEY_RESPONSE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HONEY_RESPONSE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern for this field.
        /// </summary>
        [Register("UUID_HONEY_WRITE_CMD")]
        public static global::Java.Util.UUID UuidHoneyWriteCmd
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_HONEY_WRITE_CMD.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HONEY_WRITE_CMD.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// The second List-typed field, using the same IList wrapping and conversion rules as
        /// UuidHoneyReadList.
        /// </summary>
        [Register("UUID_HONEY_WRITE_LIST")]
        public static global::System.Collections.IList UuidHoneyWriteList
        {
            get
            {
                return global::Android.Runtime.JavaList.FromJniHandle(_members.StaticFields.GetObjectValue("UUID_HONEY_WRITE_LIST.Ljava/util/List;").Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JavaList.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_HONEY_WRITE_LIST.Ljava/util/List;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern for this field.
        /// </summary>
        [Register("UUID_RFID_RESPONSE")]
        public static global::Java.Util.UUID UuidRfidResponse
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_RFID_RESPONSE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_RFID_RESPONSE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Same UUID pattern for this field.
        /// </summary>
        [Register("UUID_RFID_WRITE_CMD")]
        public static global::Java.Util.UUID UuidRfidWriteCmd
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_RFID_WRITE_CMD.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_RFID_WRITE_CMD.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// The last UUID field. The property name keeps the Java field's spelling as written in the
        /// descriptor.
        /// </summary>
        [Register("UUID_SEVICE")]
        public static global::Java.Util.UUID UuidSevice
        {
            get
            {
                return global::Java.Lang.Object.GetObject<global::Java.Util.UUID>(_members.StaticFields.GetObjectValue("UUID_SEVICE.Ljava/util/UUID;").Handle, JniHandleOwnership.TransferLocalRef);
            }
            set
            {
                IntPtr __dest = global::Android.Runtime.JNIEnv.ToLocalJniHandle(value);
                try
                {
                    _members.StaticFields.SetValue("UUID_SEVICE.Ljava/util/UUID;", new JniObjectReference(__dest));
                }
                finally
                {
                    global::Android.Runtime.JNIEnv.DeleteLocalRef(__dest);
                }
            }
        }

        /// <summary>
        /// Lets the runtime reach this class's field and method table when it works with an
        /// instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Class handle the runtime compares against an instance's actual class to decide whether a
        /// call goes through this class's members or a derived type's.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Managed counterpart of ThresholdClass, taken from the same _members object.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Only wraps an existing Java object handle and creates no new Java object. transfer tells
        /// the base class how to treat ownership of javaReference.
        /// </summary>
        protected HoneyCMDHelper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Sends an array of boxed Java Byte objects and a string to the Java static method and
        /// returns its string result. The array becomes a new Java array, and after the call its
        /// elements are copied back into arr, so changes the Java side makes to them reach the
        /// caller.
        /// </summary>
        [Register("ByteToString", "([Ljava/lang/Byte;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string ByteToString(global::Java.Lang.Byte[] arr, string str)
        {
            // The method key is the Java name, a dot, then the JNI signature; a mismatch means the
            // static method cannot be found. This overload binds ByteToString with a capital B.
            const string __id = "ByteToString.([Ljava/lang/Byte;Ljava/lang/String;)Ljava/lang/String;";
            IntPtr native_arr = JNIEnv.NewArray(arr);
            IntPtr native_str = JNIEnv.NewString(str);
            try
            {
                // The argument block lives on the stack only for this call. The slots must follow
                // the parameter order in the signature.
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_arr);
                __args[1] = new JniArgumentValue(native_str);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // TransferLocalRef lets GetString release the returned string reference after
                // converting it.
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Copy-back and deletion of the array reference run only for a non-null arr. The
                // string reference is released in every case.
                if (arr != null)
                {
                    JNIEnv.CopyArray(native_arr, arr);
                    JNIEnv.DeleteLocalRef(native_arr);
                }
                JNIEnv.DeleteLocalRef(native_str);
                // Keeps arr reachable until the copy-back has finished.
                GC.KeepAlive(arr);
            }
        }

        /// <summary>
        /// Shares its C# name with the method above but binds a different Java method, byteToString
        /// with a lowercase b, which takes a primitive byte[] and returns nothing. Overload
        /// resolution picks between them by array element type alone. Any effect reaches the caller
        /// only through changes copied back into arr.
        /// </summary>
        [Register("byteToString", "([BLjava/lang/String;)V", "")]
        public static unsafe void ByteToString(byte[] arr, string str)
        {
            const string __id = "byteToString.([BLjava/lang/String;)V";
            IntPtr native_arr = JNIEnv.NewArray(arr);
            IntPtr native_str = JNIEnv.NewString(str);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_arr);
                __args[1] = new JniArgumentValue(native_str);
                // A void call returns no reference, so nothing else needs releasing.
                _members.StaticMethods.InvokeVoidMethod(__id, __args);
            }
            finally
            {
                if (arr != null)
                {
                    JNIEnv.CopyArray(native_arr, arr);
                    JNIEnv.DeleteLocalRef(native_arr);
                }
                JNIEnv.DeleteLocalRef(native_str);
                GC.KeepAlive(arr);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell']/class[@name='HoneyCMDHelper']/method[@name='calcCrc' and count(parameter)=3 and parameter[1][@type='byte[]'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
        [Register("calcCrc", "([BII)B", "")]
        public static unsafe sbyte CalcCrc(byte[] message, int offset, int length)
        {
            // The whole message array is copied to Java, not just a slice. For example,
            // CalcCrc(buf, 2, 5) sends all of buf plus the ints 2 and 5, and the Java side decides
            // which bytes it reads.
            const string __id = "calcCrc.([BII)B";
            IntPtr native_message = JNIEnv.NewArray(message);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[3];
                __args[0] = new JniArgumentValue(native_message);
                __args[1] = new JniArgumentValue(offset);
                __args[2] = new JniArgumentValue(length);
                // The Java byte result comes back directly as sbyte, with no object reference to
                // release. The copy-back in finally runs after this value has been taken.
                return _members.StaticMethods.InvokeSByteMethod(__id, __args);
            }
            finally
            {
                // A null message skips copy-back and deletion, as in the other array-taking
                // methods.
                if (message != null)
                {
                    JNIEnv.CopyArray(native_message, message);
                    JNIEnv.DeleteLocalRef(native_message);
                }
                GC.KeepAlive(message);
            }
        }

        /// <summary>
        /// Sends cmd to Java and returns the byte array the Java method builds from it. The
        /// returned array is a new managed array separate from cmd. cmd itself is refreshed from
        /// its Java copy afterwards.
        /// </summary>
        [Register("generateCMD", "([B)[B", "")]
        public static unsafe byte[] GenerateCMD(byte[] cmd)
        {
            const string __id = "generateCMD.([B)[B";
            IntPtr native_cmd = JNIEnv.NewArray(cmd);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_cmd);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                // GetArray returns object, so the cast to byte[] depends on the element type
                // typeof(byte) passed here. TransferLocalRef releases the returned Java array
                // reference after conversion.
                return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                if (cmd != null)
                {
                    JNIEnv.CopyArray(native_cmd, cmd);
                    JNIEnv.DeleteLocalRef(native_cmd);
                }
                GC.KeepAlive(cmd);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell']/class[@name='HoneyCMDHelper']/method[@name='getHexString' and count(parameter)=1 and parameter[1][@type='byte[]']]"
        [Register("getHexString", "([B)Ljava/lang/String;", "")]
        public static unsafe string GetHexString(byte[] data)
        {
            // Uses the same copy-in, invoke, copy-back order as GenerateCMD, but the Java result
            // is a string, converted and released by GetString.
            const string __id = "getHexString.([B)Ljava/lang/String;";
            IntPtr native_data = JNIEnv.NewArray(data);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_data);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                if (data != null)
                {
                    JNIEnv.CopyArray(native_data, data);
                    JNIEnv.DeleteLocalRef(native_data);
                }
                GC.KeepAlive(data);
            }
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.honeywell']/class[@name='HoneyCMDHelper']/method[@name='parseAscii' and count(parameter)=1 and parameter[1][@type='java.lang.Byte[]']]"
        [Register("parseAscii", "([Ljava/lang/Byte;)Ljava/lang/String;", "")]
        public static unsafe string ParseAscii(global::Java.Lang.Byte[] arr)
        {
            // Like the first ByteToString overload, it takes boxed Java Byte elements, so a
            // managed byte[] must first become a Java.Lang.Byte[].
            const string __id = "parseAscii.([Ljava/lang/Byte;)Ljava/lang/String;";
            IntPtr native_arr = JNIEnv.NewArray(arr);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_arr);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return JNIEnv.GetString(__rm.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                if (arr != null)
                {
                    // Copies elements back even though only a string is returned, matching the
                    // other array methods.
                    JNIEnv.CopyArray(native_arr, arr);
                    JNIEnv.DeleteLocalRef(native_arr);
                }
                GC.KeepAlive(arr);
            }
        }

        [Register("sendReadFlash", "()[B", "")]
        public static unsafe byte[] SendReadFlash()
        {
            // With no parameters, a null argument pointer is passed and no local reference is
            // created, so no try/finally is needed. GetArray consumes the only reference, the
            // returned array.
            const string __id = "sendReadFlash.()[B";
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, null);
            return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        /// <summary>
        /// All three parameters are primitive Java bytes passed by value, so nothing is allocated
        /// or released beforehand. sbyte keeps the full -128 to 127 range without conversion.
        /// </summary>
        [Register("setBeeper", "(BBB)[B", "")]
        public static unsafe byte[] SetBeeper(sbyte switchByte, sbyte freq, sbyte strength)
        {
            const string __id = "setBeeper.(BBB)[B";
            JniArgumentValue* __args = stackalloc JniArgumentValue[3];
            __args[0] = new JniArgumentValue(switchByte);
            __args[1] = new JniArgumentValue(freq);
            __args[2] = new JniArgumentValue(strength);
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
            // Returns a new managed byte array converted from the Java result; the arguments play
            // no further part.
            return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        /// <summary>
        /// Single byte argument passed by value; follows the same pattern as SetBeeper.
        /// </summary>
        [Register("setBlutoothFota", "(B)[B", "")]
        public static unsafe byte[] SetBlutoothFota(sbyte switchByte)
        {
            const string __id = "setBlutoothFota.(B)[B";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(switchByte);
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
            return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        /// <summary>
        /// Same one-byte pattern as SetBlutoothFota, bound to setLEDBlink with its capitalised LED.
        /// </summary>
        [Register("setLEDBlink", "(B)[B", "")]
        public static unsafe byte[] SetLEDBlink(sbyte switchByte)
        {
            const string __id = "setLEDBlink.(B)[B";
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(switchByte);
            var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
            return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
        }

        /// <summary>
        /// Copies bs to Java, invokes writeFlash and returns a new byte array from its result. bs
        /// then receives whatever Java's copy holds, so the caller's array reflects any change the
        /// Java side made.
        /// </summary>
        [Register("writeFlash", "([B)[B", "")]
        public static unsafe byte[] WriteFlash(byte[] bs)
        {
            const string __id = "writeFlash.([B)[B";
            IntPtr native_bs = JNIEnv.NewArray(bs);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_bs);
                var __rm = _members.StaticMethods.InvokeObjectMethod(__id, __args);
                return (byte[])JNIEnv.GetArray(__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof(byte));
            }
            finally
            {
                // Null bs skips copy-back and deletion; KeepAlive below still runs.
                if (bs != null)
                {
                    JNIEnv.CopyArray(native_bs, bs);
                    JNIEnv.DeleteLocalRef(native_bs);
                }
                GC.KeepAlive(bs);
            }
        }
    }
}
