/*
 * Describes a CipherLab device with arrows, full and numeric keyboards and RFID support. Its RFID
 * reader is created and connected once in the constructor and then shared.
 */
using Android.Content;
using Alnotor.Barcoding;
using Alnotor.Compact.Core;
using Alnotor.Compact.Core.Android;
using Alnotor.Compact.Hardware.CipherLab.RFID;
using MelleVia;

namespace Alnotor.Hardware.CipherLab
{

    public class CipherLabRK26MobileComputer : CipherLabMobileComputer
    {
        private readonly CipherLabRK25UHFRFID cipherLabRk25Uhfrfid;

        public CipherLabRK26MobileComputer(Context context) : base(context)
        {
            cipherLabRk25Uhfrfid = new CipherLabRK25UHFRFID(context);
            cipherLabRk25Uhfrfid.Connect();
        }

        public override bool HasArrows => true;
        public override bool HasKeyboard => true;
        public override bool HasNumericKeyboard => true;
        public override bool IsRfidSupported => true;
        /// <summary>
        /// Availability follows the reader's current state, becoming false whenever it reports
        /// NotAvailable.
        /// </summary>
        public override bool IsRfidAvailable => cipherLabRk25Uhfrfid.State != RfidState.NotAvailable;

        protected override RfidReader CreateRfidReaderObject()
        {
            // Hands out the same connected instance on every call instead of building a new
            // reader.
            return cipherLabRk25Uhfrfid;
        }
    }
}
