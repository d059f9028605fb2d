/*
 * Extends a licensing exception with a read-only terminal identifier and three static helpers: one
 * forwards to a runtime initializer, and two return fixed booleans. None of these members may be
 * inlined.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Alnotor.Licensing
{
    [ComVisible(false)]
    public partial class MissingDeviceIdException : LicensingException
    {
        public String TerminalId
        {
            [MethodImpl(MethodImplOptions.NoInlining)] get { return terminalId; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            hU4x3GePSuIEn9q1kR.Rul53eN1pQAkHhMgbS.d1Xv6wszZV8ns();
        }

        /// <summary>
        /// NoInlining keeps each constant behind a real call, so the JIT cannot fold the returned
        /// value into callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse()
        {
            return false;
        }
    }
}
