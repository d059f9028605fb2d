using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Exception for licensing when the terminal identifier is absent; hidden from COM clients.
    /// </summary>
    [ComVisible(false)]
    public class MissingDeviceIdException : LicensingException
    {
        /// <summary> ID of terminal that is sent for licensing, null if none or can't be read. </summary>
        public string TerminalId { get; private set; }
    }
}
