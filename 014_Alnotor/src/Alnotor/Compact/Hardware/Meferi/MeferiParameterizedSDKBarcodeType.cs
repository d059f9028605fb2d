/*
 * Handles a symbology whose on/off state lives in its own named property with its own active
 * value, instead of the base class's Enable key and "1". Enabling writes ActiveStatusValue to
 * Property. Disabling writes the inherited "0".
 */
using Com.Meferi.Sdk;
using System;

namespace Alnotor.Compact.Hardware.Meferi
{
    //https://wiki.luckydevices.net/meferi_sdk/en/BarcodeSDK/Symbology.html
    public class MeferiParameterizedSDKBarcodeType : MeferiSDKBarcodeType
    {
        public string Property { get; }
        public string ActiveStatusValue { get; }

        public MeferiParameterizedSDKBarcodeType(
            Alnotor.Barcoding.BarcodeType barcode,
            string meferiBarcode,
            string property,
            string activeStatusValue)
            : base(barcode, meferiBarcode)
        {
            Property = property;
            ActiveStatusValue = activeStatusValue;
        }

        public override void ToggleBarcodeState(bool value, ScanManager manager)
        {
            try
            {
                manager.SetSymbologyProperty(MeferiBarcode, Property, value ? ActiveStatusValue : DISABLE);
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
            }
        }

        public override bool GetBarcodeState(ScanManager manager)
        {
            try
            {
                // Counts as enabled only when the value exactly matches ActiveStatusValue. Any
                // other value, including a different non-zero one, reads as disabled, and an SDK
                // error is logged and also reported as false.
                return manager.GetSymbologyProperty(MeferiBarcode, Property) == ActiveStatusValue;
            }
            catch (Exception ex)
            {
                Log.Write(ex.Message, ex, Log.LogType.Error);
                return false;
            }
        }
    }
}
