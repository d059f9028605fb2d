/*
 * Builds this device's barcode scanner, with a debug flag read from configuration, and its
 * Bluetooth interface, and exposes both through the base class. For one model it reports arrow
 * keys and a numeric keyboard; other models defer to the base class. For another model the device
 * identifier comes from two raw OEM requests sent through JNI to the telephony service, and the
 * joined answers are cached in _strSerial. Any exception on that path is logged and the base
 * GetDeviceId result is returned instead.
 */
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Text;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;
using System;
using System.Text;

namespace Alnotor.IntegrationsLib
{
    public class MotorolaMobileComputer : MobileComputer
    {
        private MotorolaScanner _scanner = null;
        private BluetoothInterface _bluetooth = null;
        private string _strSerial = "";

        public override BarcodeScanner Scanner => _scanner;
        public override BluetoothInterface Bluetooth => _bluetooth;

        public MotorolaMobileComputer()
        {
            bool fDebug = false;
            // A missing or unparseable value leaves fDebug false, because TryParse sets its out
            // value to false on failure.
            bool.TryParse(MainApp.Configuration["android"]["debug"], out fDebug);

            _scanner = new MotorolaScanner(fDebug);
            _bluetooth = new BluetoothInterface();
        }

        public override bool HasArrows 
            => Build.Model == "MC32N0" ? true : base.HasArrows;

        public override bool HasNumericKeyboard
            => Build.Model == "MC32N0" ? true : base.HasNumericKeyboard;

        protected override string GetModelAndCode()
        {
            if (Build.Model == "TC55")
                return GetTC55DeviceId();
            return base.GetModelAndCode();
        }

        /// <summary>
        /// A non-empty result is cached; the fallback from the catch is not, so a failing device
        /// runs the JNI path again on every call.
        /// </summary>
        private string GetTC55DeviceId()
        {
            IntPtr iptrBuffer = IntPtr.Zero;
            IntPtr iptrResponse = IntPtr.Zero;
            try
            {
                if (!string.IsNullOrEmpty(_strSerial))
                    return _strSerial;

                string strDevice = "";

                Java.Lang.Object objTelephonyInstance = TelephonyManager.FromContext(Common.Context);
                // The method is looked up by name through JNI, not a binding; any failure in
                // lookup or call goes to the catch and the fallback.
                var intPtrMethodID = Android.Runtime.JNIEnv.GetMethodID(objTelephonyInstance.Class.Handle, "getITelephony", "()Lcom/android/internal/telephony/ITelephony;");
                var iPhone = new Java.Lang.Object(Android.Runtime.JNIEnv.CallObjectMethod(objTelephonyInstance.Handle, intPtrMethodID), Android.Runtime.JniHandleOwnership.TransferLocalRef);
                var mid = Android.Runtime.JNIEnv.GetMethodID(iPhone.Class.Handle, "sendOemRilRequestRaw", "([B[B)I");

                // The request must be exactly 20 bytes: CreateBuffer writes 8 marker bytes plus
                // three 4-byte ints, 8 + 3 × 4 = 20.
                byte[] arrReq = new byte[20];
                byte[] arrData = new byte[2048];
                
                // The call fills this Java array, and ret gives how many of its bytes hold the
                // reply.
                iptrResponse = Android.Runtime.JNIEnv.NewArray(arrData);

                const int nMxParmExtDevID = 8502;
                const int nMxParmExtIMEI = 8503;

                iptrBuffer = CreateBuffer(nMxParmExtDevID, arrReq.Length);

                Android.Runtime.JValue[] ptrArgs = new Android.Runtime.JValue[] { new Android.Runtime.JValue(iptrBuffer), new Android.Runtime.JValue(iptrResponse) };
                // A negative ret makes GetString throw, which also ends in the fallback.
                int ret = Android.Runtime.JNIEnv.CallIntMethod(iPhone.Handle, mid, ptrArgs);
                
                // TransferLocalRef gives the wrapper ownership of the response reference, and
                // ToArray copies the filled bytes back into managed memory.
                arrData = new Java.Lang.Object(iptrResponse, Android.Runtime.JniHandleOwnership.TransferLocalRef).ToArray<byte>();

                strDevice += Encoding.ASCII.GetString(arrData, 0, ret);

                // The request reference is freed here so the second request can reuse the
                // variable; the finally block frees it if an exception comes first.
                if (iptrBuffer != IntPtr.Zero)
                {
                    Android.Runtime.JNIEnv.DeleteLocalRef(iptrBuffer);
                    iptrBuffer = IntPtr.Zero;
                }
                iptrResponse = Android.Runtime.JNIEnv.NewArray(arrData);

                iptrBuffer = CreateBuffer(nMxParmExtIMEI, arrReq.Length);

                ptrArgs = new Android.Runtime.JValue[] { new Android.Runtime.JValue(iptrBuffer), new Android.Runtime.JValue(iptrResponse) };
                ret = Android.Runtime.JNIEnv.CallIntMethod(iPhone.Handle, mid, ptrArgs);

                arrData = new Java.Lang.Object(iptrResponse, Android.Runtime.JniHandleOwnership.TransferLocalRef).ToArray<byte>();

                strDevice += Encoding.ASCII.GetString(arrData, 0, ret);

                if (iptrBuffer != IntPtr.Zero)
                {
                    Android.Runtime.JNIEnv.DeleteLocalRef(iptrBuffer);
                    iptrBuffer = IntPtr.Zero;
                }
                // Example with model "M", replies " 123 " and "456\0": "M- 123 456\0", then Trim()
                // leaves the NUL (not whitespace), Trim('\0') drops it, and removing spaces gives
                // "M-123456".
                strDevice = Build.Model + "-" + strDevice;

                strDevice = strDevice.Trim();
                strDevice = strDevice.Trim('\0');
                strDevice = strDevice.Replace(" ", "");

                _strSerial = strDevice;
                return _strSerial;
            }
            catch (Exception excp)
            {
                // The fallback value is returned without being stored in _strSerial.
                Log.Write("GetTC55DeviceId", excp);
                return GetDeviceId();
            }
            finally
            {
                if (iptrBuffer != IntPtr.Zero)
                    Android.Runtime.JNIEnv.DeleteLocalRef(iptrBuffer);
            }
        }

        /// <summary>
        /// Every request starts with these 8 ASCII bytes.
        /// </summary>
        static byte[] _arrQUALCOMM = System.Text.Encoding.UTF8.GetBytes("QUALCOMM");

        /// <summary>
        /// Returns a new local Java array reference that the caller must delete. nSize below 20
        /// makes a Put overflow and throw.
        /// </summary>
        private IntPtr CreateBuffer(int nParam, int nSize)
        {
            var req = new byte[nSize];
            Java.Nio.ByteBuffer buffer = Java.Nio.ByteBuffer.Allocate(nSize).Order(Java.Nio.ByteOrder.NativeOrder());
            buffer.Put(_arrQUALCOMM);
            buffer.PutInt(0x80001);
            buffer.PutInt(4);
            buffer.PutInt(nParam);
            // Rewinding lets Get copy all nSize bytes, in native byte order, from the start.
            buffer.Position(0);
            buffer.Get(req);
            return Android.Runtime.JNIEnv.NewArray(req);
        }

        /// <summary>
        /// The scanner is disposed before the base class.
        /// </summary>
        public override void Dispose()
        {
            if (_scanner != null)
            {
                _scanner.Dispose();
                _scanner = null;
            }

            if (_bluetooth != null)
            {
                _bluetooth.Dispose();
            }

            base.Dispose();
        }
    }
}
