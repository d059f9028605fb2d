namespace Alnotor.Licensing
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents an error when required device Id not found (e.g. at the device|app (all-in-one) licensing)
    /// </summary>
    [ComVisible(false)]
    public class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// Carries the device identifier that was looked for but not found, so a handler can report
        /// which device lacked an Id.
        /// </summary>
        private string terminalId;

        /// <summary>
        /// Initializes a new instance of the <see cref="MissingDeviceIdException"/> class.
        /// </summary>
        /// <param name="terminalId">The terminal id.</param>
        /// <param name="message">The error message.</param>
        public MissingDeviceIdException(string terminalId, string message)
            : base(message)
        {
            // Stored as given; null or empty is not rejected here, so TerminalId may return
            // either.
            this.terminalId = terminalId;
        }

        /// <summary>
        /// Gets the terminal id.
        /// </summary>
        /// <value>The terminal id.</value>
        public string TerminalId
        {
            get { return this.terminalId; }
        }
    }
}
