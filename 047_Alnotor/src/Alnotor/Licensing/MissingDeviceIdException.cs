/*
 * Licensing error that also carries the identifier of the terminal involved, available through
 * TerminalId and hidden from COM.
 */
namespace Alnotor.Licensing
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class MissingDeviceIdException : LicensingException
    {
        private string terminalId;

        public MissingDeviceIdException(string terminalId, string message) : base(message)
        {
            this.terminalId = terminalId;
        }

        public string TerminalId
        {
            get { return this.terminalId; }
        }
    }
}
