/*
 * Pairs a BarcodeType with the symbology name used by the Meferi ScanManager, and turns that
 * symbology on or off through its Enable property.
 */
using Alnotor.Barcoding;
using Com.Meferi.Sdk;
using System;

namespace Alnotor.Compact.Hardware.Meferi
{
    public class MeferiBarcodeType
    {
        protected const string ENABLE = "1";
        protected const string DISABLE = "0";
        protected const string ENABLE_KEY = "Enable";
        public BarcodeType Barcode { get; }
        public string MeferiBarcode { get; }
        public MeferiBarcodeType(BarcodeType barcode, string meferiBarcode)
        {
            Barcode = barcode;
            MeferiBarcode = meferiBarcode;
        }

        /// <summary>
        /// Writes "1" or "0" to the Enable property. Errors from the manager are logged and not
        /// rethrown, so the caller is not told when a toggle fails.
        /// </summary>
        public virtual void ToggleBarcodeState(bool value, ScanManager manager)
        {
            try
            {
                manager.SetSymbologyProperty(MeferiBarcode, ENABLE_KEY, value ? ENABLE : DISABLE);
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
            }
        }

        /// <summary>
        /// Only the exact string "1" counts as enabled. Any other value, or an exception (which is
        /// logged), gives false.
        /// </summary>
        public virtual bool GetBarcodeState(ScanManager manager)
        {
            try
            {
                var st = manager.GetSymbologyProperty(MeferiBarcode, ENABLE_KEY);
                return (st == ENABLE) ? true : false;
            }
            catch (Exception e)
            {
                Log.Write(e.Message, e);
                return false;
            }
        }
    }
}
