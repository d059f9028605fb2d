/*
 * Pairs an app barcode type with the SDK's symbology name and switches it on or off through
 * ScanManager's "Enable" property, using "1" for on and "0" for off. The methods are virtual so a
 * subclass can use a different property. A failed write is logged and swallowed. A failed read is
 * logged and returns false.
 */
using Com.Meferi.Sdk;
using System;

namespace Alnotor.Compact.Hardware.Meferi
{
    //https://wiki.luckydevices.net/meferi_sdk/en/BarcodeSDK/Symbology.html
    public class MeferiSDKBarcodeType
    {
        public Alnotor.Barcoding.BarcodeType Barcode { get; }
        public string MeferiBarcode { get; }

        public MeferiSDKBarcodeType(Alnotor.Barcoding.BarcodeType barcode, string meferiBarcode)
        {
            Barcode = barcode;
            MeferiBarcode = meferiBarcode;
        }

        protected const string ENABLE = "1";
        protected const string DISABLE = "0";
        protected const string ENABLE_KEY = "Enable";

        public virtual void ToggleBarcodeState(bool value, ScanManager manager)
        {
            try
            {
                manager.SetSymbologyProperty(MeferiBarcode, ENABLE_KEY, value ? ENABLE : DISABLE);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
        }

        public virtual bool GetBarcodeState(ScanManager manager)
        {
            try
            {
                // Only the exact string "1" counts as enabled. Any other value, or null, reads as
                // disabled.
                return manager.GetSymbologyProperty(MeferiBarcode, ENABLE_KEY) == ENABLE;
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
                return false;
            }
        }
    }
}
