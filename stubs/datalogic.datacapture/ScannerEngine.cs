// Stand-in for the Datalogic SDK's datalogic.datacapture scanner engines (ScannerEngine, Laser, GenericScanner): only
// the members the Datalogic drivers (069, 113, 133) call. No engine is attached to these machines, so the stand-in plays
// one: a test takes the last engine made (ScannerEngine.Last) and fires a good read with Read, which raises
// GoodReadEvent while the scanner is enabled; the symbology parameters are kept as set. The engine is a laser unless a
// test sets ReaderType.
using System.Collections.Generic;
using System.ComponentModel;
using datalogic.pdc;

namespace datalogic.datacapture
{
    public abstract class ScannerEngine : Component
    {
        public delegate void LaserEventHandler(ScannerEngine sender);

        /// <summary>The engine the driver made last.</summary>
        public static ScannerEngine Last;

        public event LaserEventHandler GoodReadEvent;

        protected ScannerEngine()
        {
            Last = this;
        }

        public bool ScannerEnabled { get; set; }
        public bool ApplyDesignTimeConfiguration { get; set; }
        public string Configuration { get; set; }
        public string BarcodeDataAsText { get; private set; }
        public BARCODE_Identifier BarcodeTypeAsIdentifier { get; private set; }

        /// <summary>Plays a good read of the engine: raised only while the scanner is enabled.</summary>
        public bool Read(string text, BARCODE_Identifier type)
        {
            LaserEventHandler handler = GoodReadEvent;
            if (!ScannerEnabled || handler == null)
                return false;
            BarcodeDataAsText = text;
            BarcodeTypeAsIdentifier = type;
            handler(this);
            return true;
        }

        public bool Init()
        {
            return true;
        }

        public void DeInit()
        {
            ScannerEnabled = false;
        }
    }

    public class Laser : ScannerEngine
    {
    }

    public class GenericScanner : ScannerEngine
    {
        public static ReaderTypeProductionID ReaderType = ReaderTypeProductionID.READER_PROD_ID_LASER_ENGINE;

        private readonly Dictionary<uint, uint> parameters = new Dictionary<uint, uint>();

        public bool EnableKeyboarEmulation(bool enable)
        {
            return true;
        }

        public bool SetPreambleString(string preamble)
        {
            return true;
        }

        public bool SetPostambleString(string postamble)
        {
            return true;
        }

        public ReaderTypeProductionID GetCurrentReaderType()
        {
            return ReaderType;
        }

        public bool GetParameter(uint parameter, ref uint value)
        {
            return parameters.TryGetValue(parameter, out value);
        }

        public bool SetParameter(uint parameter, uint value)
        {
            parameters[parameter] = value;
            return true;
        }
    }
}
