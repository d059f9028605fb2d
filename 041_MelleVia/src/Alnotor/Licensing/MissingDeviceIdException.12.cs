/*
 * Extends the licensing exception for a missing device identifier with a static initialization
 * hook, two helpers that return constant results, and a read-only TerminalId property; none of
 * these members calls another.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Error raised when a device identifier is missing during licensing.
    /// </summary>
    [ComVisible (false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// NoInlining keeps this method and the members below as distinct calls that the JIT does
        /// not fold into their callers.
        /// </summary>
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static void EnsureInitialized()
        {
            hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.H0D7NDizZ2VLB ();
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }
        [MethodImpl (MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
        /// <summary>
        /// Has no setter, so callers can read the terminalId field through this property but cannot
        /// change it.
        /// </summary>
        public string TerminalId
        {
            [MethodImpl (MethodImplOptions.NoInlining)]
            get
            {
                return terminalId;
            }
        }
    }
}
