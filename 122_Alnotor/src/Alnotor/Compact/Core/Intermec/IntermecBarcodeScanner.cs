/*
 * Wraps the Intermec BarcodeReader as the app's BarcodeScanner. The constructor starts a threaded
 * read with the scanner disabled, and TurnOn enables it. Each decoded barcode turns the scanner
 * off again and is passed to OnScan with its trailing line breaks removed. Every member checks
 * barcodeReader for null, so if no reader exists the scanner reports itself as off, ignores
 * setters and returns false or Optional. Dispose releases the reader and nulls the field, after
 * which all members behave as if no reader exists.
 */
using System;
using System.Windows.Forms;
using Alnotor.Warehouse.Compact;
using Intermec.DataCollection;
using BarcodeScanner = Alnotor.Barcoding.BarcodeScanner;

namespace Alnotor.Compact.Core.Intermec
{
    public class IntermecBarcodeScanner : BarcodeScanner
    {
        /// <summary>
        /// Set by the constructor, null when creating the reader threw, and reset to null by
        /// Dispose.
        /// </summary>
        private BarcodeReader barcodeReader;

        public IntermecBarcodeScanner()
        {
         try
            {
                barcodeReader = new BarcodeReader();
                
                // Starts disabled so nothing is decoded until TurnOn is called.
                barcodeReader.ScannerEnable = false;
                barcodeReader.ContinuesScan = false;
                barcodeReader.BarcodeRead += barcodeReader_BarcodeRead;
                barcodeReader.ThreadedRead(true);
            }
            catch (Exception ex)
            {
                // The failure is logged and shown but not rethrown, so the object is still
                // constructed and callers must cope with a scanner that may never turn on.
                Log.Write("IntermecBarcodeScanner", ex);
                MessageBox.Show(LR.Get("Couldn't initialize the Intermec scanner."), "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
            }
        }

        public override bool IsTurnedOn
        {
            get
            {
                return barcodeReader != null && barcodeReader.ScannerEnable;
            }
        }

        public override void TurnOn()
        {
            if (barcodeReader != null)
                barcodeReader.ScannerEnable = true;
        }

        public override void TurnOff()
        {
            if (barcodeReader != null)
                barcodeReader.ScannerEnable = false;
        }

		private void barcodeReader_BarcodeRead(object sender, BarcodeReadEventArgs bre)
		{
		    // Turning off before raising OnScan means each TurnOn yields one scan, and the caller
		    // must call TurnOn again for the next; e.g. a buffer of "12345\r\n" is reported as
		    // "12345".
		    TurnOff();
            OnScan(bre.strDataBuffer.TrimEnd('\r', '\n'));
		}

        public override void Dispose()
        {
            if (barcodeReader != null)
            {
                // Unsubscribing first keeps a late read from reaching OnScan during teardown, and
                // nulling the field makes a second Dispose a no-op.
                barcodeReader.BarcodeRead -= barcodeReader_BarcodeRead;
                barcodeReader.CancelRead(true);
                barcodeReader.Dispose();
                barcodeReader = null;
            }
        }

        public bool EANSuppl2Enabled
        {
            get
            {
                return barcodeReader != null && barcodeReader.symbology.UPCEan.AddOn2DigitsActive;
            }
            set
            {
                if (barcodeReader != null)
                    barcodeReader.symbology.UPCEan.AddOn2DigitsActive = value;
            }
        }

        public bool EANSuppl5Enabled
        {
            get
            {
                return barcodeReader != null && barcodeReader.symbology.UPCEan.AddOn5DigitsActive;
            }
            set
            {
                if (barcodeReader != null)
                    barcodeReader.symbology.UPCEan.AddOn5DigitsActive = value;
            }
        }

        public bool Interleaved2Of5Enable
        {
            get
            {
                return barcodeReader != null && barcodeReader.symbology.Interleaved2Of5.Enable;
            }
            set
            {
                if (barcodeReader != null)
                    barcodeReader.symbology.Interleaved2Of5.Enable = value;
            }
        }

        public EANSupplementsMode EANSupplsMode
        {
            get
            {
                if (barcodeReader != null)
                {
                    // Only danoOn maps to Required; any other add-on setting, and a missing
                    // reader, read as Optional, and the setter writes danoOff for anything but
                    // Required.
                    if (barcodeReader.symbology.UPCEan.addOnDigits == CSymbology.CUPCEAN.EAddOnDigits.danoOn)
                        return EANSupplementsMode.Required;
                    return EANSupplementsMode.Optional;
                }
                return EANSupplementsMode.Optional;
            }
            set
            {
                if (barcodeReader == null)
                    return;
                if (value == EANSupplementsMode.Required)
                    barcodeReader.symbology.UPCEan.addOnDigits = CSymbology.CUPCEAN.EAddOnDigits.danoOn;
                else
                    barcodeReader.symbology.UPCEan.addOnDigits = CSymbology.CUPCEAN.EAddOnDigits.danoOff;
            }
        }
    }
}
