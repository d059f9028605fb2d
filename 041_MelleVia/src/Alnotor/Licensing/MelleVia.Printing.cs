/*
 * Licensing exception carrying a terminal identifier, with static helpers the JIT may not inline;
 * hidden from COM.
 */
using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
    [ComVisible(false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// Getter returns the stored terminalId unchanged, null included.
        /// </summary>
        public string TerminalId { [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)] get { return terminalId; } }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() { hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.dT2j0h4z9r03W(); }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() { return true; }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() { return false; }
    }
}
