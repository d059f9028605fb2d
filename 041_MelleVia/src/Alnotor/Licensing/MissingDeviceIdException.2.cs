using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Alnotor.Core;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Thrown if device ID was not found or could not be calculated.
    /// </summary>
    [ComVisible (false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// ID of (currently unlicensed) terminal.
        /// </summary>
        public string TerminalId
        {
            // NoInlining stops the JIT from inlining this getter, so each read of TerminalId stays
            // a real method call with its own stack frame.
            [MethodImpl (MethodImplOptions.NoInlining)]
            get { return terminalId; }
        }
    }
}
