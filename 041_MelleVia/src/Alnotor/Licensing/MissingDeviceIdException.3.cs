namespace Alnotor.Licensing
{
    using System.Management;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;

    /// <summary>
    /// Raised when the current device has no identifier in the license.
    /// </summary>
    [ComVisible(false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        /// <summary> Identification number of new terminal. </summary>
        /// <remarks> Copy is required for license generation utility, to include this terminal. </remarks>
        public string TerminalId
        {
            // NoInlining keeps this getter a separate method call, so the JIT never copies its
            // body into callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Strings are immutable, so handing out the stored field directly cannot change
                // it.
                return terminalId;
            }
        }
    }
}
