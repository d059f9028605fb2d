/*
 * Turns scan broadcasts from the core service into scan events on a Scanner. Each broadcast is
 * handled under a lock on the scanner. The parcelable "Data" extra is read as a barcode, its type
 * is converted by name into the app's BarcodeType, the scanner's turn-off-after-scan rule runs,
 * and then OnScan is raised. Any exception is logged and not rethrown.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Util;
using Alnotor.Barcoding;
using Alnotor.Warehouse.Compact;
using RS.Core.HW;

namespace SytaTo
{
    internal class Receiver : BroadcastReceiver
    {
        const string DATA = "Data";
        const string SENDER = "Sender";
        private Scanner _scanner;

        public Receiver(Scanner scanner)
        {
            _scanner = scanner;
        }

        public override void OnReceive(Context context, Intent intent)
        {
            lock (_scanner)
            {
                try
                {
                    // Only these two models reject a barcode while the scanner is off; on any
                    // other model it is delivered anyway.
                    if (!_scanner.IsTurnedOn)
                    {
                        var modelID = Build.Model;
                        if (modelID == "V5000S" || modelID == "V5100")
                        {
                            Alnotor.CompactForms.Baloon.ShowError(Alnotor.LR.Get("This window does not support scanning!"));
                            return;
                        }
                    }
                    Log.Info("URVSCAN", "lock ");
                    var extra = intent.GetParcelableExtra(DATA);
                    Log.Info("URVSCAN", "got extra ");

                    // A missing extra, an extra of another type, or an empty value each end
                    // handling without logging an error.
                    if (null == extra)
                        return;
                    Log.Info("URVSCAN", "not null");

                    global::RS.Core.HW.Barcode data = extra as global::RS.Core.HW.Barcode;
                    if (data == null)
                        return;
                    Log.Info("URVSCAN", "barcode not null");

                    string strBarcode = data.Value;
                    if (string.IsNullOrEmpty(strBarcode))
                        return;

                    BarcodeType barcodeType = FromBarcodeTypes(data.Type);
                    // The base turn-off-after-success rule runs before scan handlers see the
                    // barcode.
                    _scanner.TurnOffAfterSuccessScanInternal();
                    _scanner.OnScan(data.Value, barcodeType);
                    Log.Info("URVSCAN", string.Format("{0}: {1} ", barcodeType, strBarcode));

                }
                catch (System.Exception ex)
                {
                    Log.Info("URVSCAN", string.Format("Exception {0}: {1} ", ex.GetType(), ex.Message));
                }
            }
        }

        /// <summary>
        /// Метод преобразования из RS типа штрихкода в Compact штрихкод
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private static BarcodeType FromBarcodeTypes(global::RS.Core.HW.Barcode.BarcodeTypes type)
        {
            // Bridges two different enums by name: the parcel's nested type name is parsed into
            // BarcodeTypes, then mapped back, so gs128 becomes GS1. A name with no counterpart
            // makes Enum.Parse throw, which OnReceive logs.
            return BarcodesConverter.RsTypeToBarcodeType((BarcodeTypes)System.Enum.Parse(typeof(BarcodeTypes), type.ToString()));
        }
    }
}
