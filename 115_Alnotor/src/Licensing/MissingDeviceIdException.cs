/*
 * Licensing error that also carries the terminal id it concerns. The id is stored once by the
 * constructor and read back through the read-only TerminalId property.
 */
using System.Security.Cryptography;
using Alnotor;
using ICSharpCode.SharpZipLib.Core;
using ICSharpCode.SharpZipLib.Zip;
using Alnotor.Licensing;
using Alnotor.Warehouse;



namespace Alnotor.Licensing
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MissingDeviceIdException : LicensingException
    {
        string terminalId;

        public MissingDeviceIdException(string terminalId, string message) : base (message)
        {
            this.terminalId = terminalId;
        }

        public string TerminalId { get { return terminalId; } }

    }
}
