using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Alnotor.Licensing
{
    /// <summary>
    /// Исключение для случая, когда поле для Device ID в лицензии отсутствует.
    /// </summary>
    [ComVisible(false)]
    public class MissingDeviceIdException : LicensingException
    {
        /// <summary>
        /// Локальный идентификатор предназначенного для использования устройства, который отсутствует в лицензии.
        /// </summary>
        public string TerminalId
        {
            // NoInlining keeps this getter a real call, so the JIT cannot fold the field read into
            // callers.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return terminalId;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime() => RuntimeSupport.Initializer.Initialize();

        /// <summary>
        /// Returns a constant, but NoInlining stops the JIT from folding the result into the
        /// caller's branches.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysTrue() => true;

        /// <summary>
        /// Same as AlwaysTrue with the opposite constant; calls stay opaque to the JIT.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AlwaysFalse() => false;
    }
}
