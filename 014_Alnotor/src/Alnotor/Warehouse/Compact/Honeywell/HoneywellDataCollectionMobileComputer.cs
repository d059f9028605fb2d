/*
 * Base class for Honeywell devices. The keyboard flag given to the constructor drives the three
 * keyboard properties. The scanner, Bluetooth interface and RFID reader are created on demand and
 * share the bluetooth field. RFID support is decided from preferences plus the state of the IH25
 * reader. On Android 10 and later the device identifier is built from the model and the serial
 * from HoneywellSerialProvider.
 */
using System;
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact.Bluetooth;
using Alnotor.Honeywell.BindingLib;
using MelleVia;
using Alnotor.Compact.Compact.Honeywell.Rfid;
using Android.OS;
using Alnotor.Warehouse.Compact.Honeywell.Attributes;
using Alnotor.Warehouse.Compact.Preferences;

namespace Alnotor.Warehouse.Compact.Honeywell
{
    public class HoneywellDataCollectionMobileComputer : MobileComputer
    {
        private const string CK65_MODEL = "CK65";

        public override bool HasKeyboard => hasKeyboard;

        public override bool HasArrows => hasKeyboard;

        public override bool HasNumericKeyboard => hasKeyboard;

        /// <summary>
        /// True only when external Bluetooth RFID is enabled, the URL run through ToLowerCamelCase
        /// contains "ih" in any case, and a reader exists. The reader must then be off, have no
        /// inner _reader, or find a device with BleSearch. The casts require _BluetoothRFID to be
        /// an IH25RFIDReader.
        /// </summary>
        public override bool IsRfidSupported
        {
            get
            {
                var url = PreferenceUtils.Instance.BTExternalRfidUrl.ToLowerCamelCase();
                if (PreferenceUtils.Instance.BTExternalRfidEnabled && !string.IsNullOrEmpty(url) && url.Contains("ih", StringComparison.InvariantCultureIgnoreCase) && _BluetoothRFID != null)
                {
                    if (!_BluetoothRFID.IsTurnedOn || ((IH25RFIDReader)_BluetoothRFID)._reader == null || ((IH25RFIDReader)_BluetoothRFID).BleSearch(bluetooth))
                        return true;
                    else
                        return false;
                }
                return false;
            }
        }

        private bool hasKeyboard;
        private Context context;
        /// <summary>
        /// The scanner is created only once, but every read assigns a new BluetoothInterface and
        /// then asks for the RFID reader. The reader itself is created only on the first read that
        /// finds it null.
        /// </summary>
        public override BarcodeScanner Scanner
        {
            get
            {
                if (scanner == null)
                    scanner = new HoneywellDataCollectionScanner(context, this);
                bluetooth = new BluetoothInterface();
                CreateRfidReaderObject();
                return scanner;
            }
        }

        public BluetoothInterface bluetooth;
        public override BluetoothInterface Bluetooth
        {
            get
            {
                if (bluetooth == null)
                    bluetooth = new BluetoothInterface();
                return bluetooth;
            }
        }

        private HoneywellDataCollectionScanner scanner;
        public RfidReader _BluetoothRFID;

        /// <summary>
        /// Returns null while bluetooth is unset. Once created, the reader is kept for the life of
        /// this object.
        /// </summary>
        public RfidReader BluetoothRFID
        {
            get
            {
                if (_BluetoothRFID == null && bluetooth != null)
                {
                    _BluetoothRFID = IH25RFIDReader.GetReader(context);
                }
                return _BluetoothRFID;
            }
        }

        protected override RfidReader CreateRfidReaderObject()
        {
            return BluetoothRFID;
        }
       
        public HoneywellDataCollectionMobileComputer(Context context, bool hasKeyboard)
        {
            this.context = context;
            this.hasKeyboard = hasKeyboard;
        }

        /// <summary>
        /// For the CK65 model the manufacturer comes from the build properties in upper case; other
        /// models use the base value.
        /// </summary>
        protected override string GetManufacturer()
        {
            if(Android.OS.Build.Model == CK65_MODEL)
            {
                return Android.OS.Build.Manufacturer.ToUpper();
            }

            return base.GetManufacturer();
        }

        /// <summary>
        /// On Android 10 (API 29) or later with a non-empty serial, the result is the model and
        /// serial joined by a hyphen, for example "CK65" and "ABC" give "CK65-ABC". GetSerial can
        /// block for up to 5000 ms on each of its two paths. Otherwise the base value is returned
        /// with "EDA71_G" replaced by "EDA71G".
        /// </summary>
        protected override string GetModelAndCode()
        {
            if((int)Build.VERSION.SdkInt >= (int)BuildVersionCodes.Q)
            {
                var serial = HoneywellSerialProvider.GetSerial(context);

                if(!string.IsNullOrEmpty(serial))
                    return $"{Android.OS.Build.Model}-{serial}";
            }

            return base.GetModelAndCode().Replace("EDA71_G", "EDA71G");
        }
    }
}
