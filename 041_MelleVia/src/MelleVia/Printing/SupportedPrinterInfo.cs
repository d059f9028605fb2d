/*
 * Describes one supported printer model. It holds the model name, a factory delegate that creates
 * its PrinterBase instance, and a predicate that decides from printer and driver names whether a
 * device is this model. It also holds three capability flags for media calibration, RFID
 * calibration and permanent RFID lock.
 */
namespace MelleVia.Printing
{
    public class SupportedPrinterInfo
    {
        private string _name;
        private CreatePrinterDelegate _create;
        private IsPrinterDelegate _isPrinter;

        public SupportedPrinterInfo(string printerName, CreatePrinterDelegate createDelegate, IsPrinterDelegate isPrinterDelegate)
        {
            this._name = printerName;
            this._create = createDelegate;
            this._isPrinter = isPrinterDelegate;
        }

        public string Name
        {
            get { return this._name; }
        }

        public CreatePrinterDelegate Create
        {
            get { return this._create; }
        }

        public IsPrinterDelegate IsPrinter
        {
            get { return this._isPrinter; }
        }


        /// <summary>
        /// All three capability flags start true, and a model entry switches off those it does not
        /// support.
        /// </summary>
        private bool _supportMediaCalibration = true;

        public bool SupportMediaCalibration
        {
            get { return this._supportMediaCalibration; }
            set { this._supportMediaCalibration = value; }
        }

        private bool _supportRfidCalibaration = true;

        public bool SupportRfidCalibaration
        {
            get { return this._supportRfidCalibaration; }
            set { this._supportRfidCalibaration = value; }
        }

        private bool _supportRifdPermaLock = true;

        public bool SupportRifdPermaLock
        {
            get { return this._supportRifdPermaLock; }
            set { this._supportRifdPermaLock = value; }
        }

        public delegate PrinterBase CreatePrinterDelegate( string printerName);
        public delegate bool IsPrinterDelegate(string printerName, string driverName);
    }
}
