/*
 * Describes a mobile computer that reports RFID as supported, including over Bluetooth, and builds
 * its RFID reader as an RFD40 reader object through the shared factory helper.
 */
using Alnotor.Barcoding;
using Alnotor.Compact.Core;
using Alnotor.Compact.Core.Android;
using Alnotor.Compact.Core.Zebra;
using Alnotor.Compact.Hardware.EmdkX.TC21;
using Alnotor.Compact.Hardware.RFIDTools;
using MelleVia;
using Symbol.XamarinEMDK;
using Symbol.XamarinEMDK.Barcode;

namespace Alnotor.Compact.Core.Zebra
{
    internal class TC22MobileComputer : ZebraMobileComputer
    {
        public TC22MobileComputer(Android.Content.Context context) : base(context) { }
        public override bool IsRfidViaBluetoothSupported => true;
        public override bool IsRfidSupported => true;
        /// <summary>
        /// Availability is asked of the RFD40 reader on every read, unlike the two fixed support
        /// flags above.
        /// </summary>
        public override bool IsRfidAvailable => RFD40RfidReader.IsRfidAvailable();

        protected override RfidReader CreateRfidReaderObject()
        {
            return RfidReaderExtended.GetRfidReaderObject<RFD40RfidReader>();
        }
    }
}
