// Stand-in for Psion Teklogix's barcode library (PsionTeklogix.Barcode: Scanner with its scan-complete event;
// ScannerServices.ScannerServicesDriver with the symbology switches): only the members 108's driver calls. No
// terminal is attached to these machines, so the stand-in plays one: a test fires a read with Scanner.Last.Scan, which
// raises ScanCompleteEvent while the scanner is enabled and the read's symbology is switched on in its driver.
using System;

namespace PsionTeklogix.Barcode
{
    public delegate void ScanCompleteEventHandler(object sender, ScanCompleteEventArgs e);

    public class ScanCompleteEventArgs : EventArgs
    {
        public string Text { get; internal set; }
    }

    public class Scanner
    {
        /// <summary>The scanner the driver made last.</summary>
        public static Scanner Last;

        private readonly ScannerServices.ScannerServicesDriver driver;

        public event ScanCompleteEventHandler ScanCompleteEvent;

        public Scanner(ScannerServices.ScannerServicesDriver driver)
        {
            this.driver = driver;
            Last = this;
        }

        public bool Enabled { get; set; }

        /// <summary>Plays a read of a code of the symbology the driver names (EAN8Enabled: "EAN8", ...).</summary>
        public bool Scan(string text, string symbology)
        {
            if (!Enabled || ScanCompleteEvent == null || !driver.IsEnabled(symbology))
                return false;
            ScanCompleteEvent(this, new ScanCompleteEventArgs { Text = text });
            return true;
        }
    }
}

namespace PsionTeklogix.Barcode.ScannerServices
{
    public class ScannerServicesDriver
    {
        private bool ean8, ean13, code11, code128, code39;

        public bool EAN8Enabled { get; set; }
        public bool EAN13Enabled { get; set; }
        public bool Code11Enabled { get; set; }
        public bool Code128Enabled { get; set; }
        public bool Code39Enabled { get; set; }
        public bool SendDoubleClickDataAsScannerData { get; set; }
        public bool ScanIndicator { get; set; }

        /// <summary>The symbology switches take effect here.</summary>
        public void ApplySettingChanges()
        {
            ean8 = EAN8Enabled;
            ean13 = EAN13Enabled;
            code11 = Code11Enabled;
            code128 = Code128Enabled;
            code39 = Code39Enabled;
        }

        internal bool IsEnabled(string symbology)
        {
            switch (symbology)
            {
                case "EAN8": return ean8;
                case "EAN13": return ean13;
                case "Code11": return code11;
                case "Code128": return code128;
                case "Code39": return code39;
                default: return false;
            }
        }
    }
}
