/*
 * Extends the exception with a read-only terminal identifier and static helpers that either start
 * the runtime bootstrap or return fixed availability answers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Security.Permissions;


namespace Alnotor.Licensing
{
    [ComVisible(false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// Returns the terminalId value as it is, with no check.
        /// </summary>
        public string TerminalId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return terminalId; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() {
            // Hands all setup to the bootstrap and adds no checks of its own.
            RuntimeSupport.Bootstrap.Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAvailable() {
            // Always true, whatever the program's state.
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsUnavailable() {
            return false;
        }
    }
}
