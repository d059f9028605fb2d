/*
 * Describes a CipherLab RK25 device with arrow keys and both full and numeric keyboards. Its RFID
 * reader is created and connected once in the constructor, and that same object is handed out as
 * the RFID reader.
 */
namespace Alnotor.Hardware.CipherLab
{
    using Android.Content;
    using Compact.Hardware.CipherLab.RFID;
    using MelleVia;

    public class CipherLabRK25MobileComputer : CipherLabMobileComputer
    {
        private readonly CipherLabRK25UHFRFID cipherLabRk25Uhfrfid;

        public CipherLabRK25MobileComputer(Context context)
            : base(context)
        {
            cipherLabRk25Uhfrfid = new CipherLabRK25UHFRFID(context);
            cipherLabRk25Uhfrfid.Connect();
        }

        public override bool HasArrows => true;

        public override bool HasKeyboard => true;

        public override bool HasNumericKeyboard => true;

        /// <summary>
        /// RFID counts as supported unless the reader created in the constructor reports
        /// NotSupported.
        /// </summary>
        public override bool IsRfidSupported => cipherLabRk25Uhfrfid.State != CipherLabRK25UHFRFID.RfidState.NotSupported;

        protected override RfidReader CreateRfidReaderObject()
        {
            return cipherLabRk25Uhfrfid;
        }
    }
}
