/*
 * Holds the device I/O control codes for the scan driver, each built by passing a function number
 * to Alnotor.NativeMethods.CTL_CODE together with the same device type, buffering method and
 * access value. The three private constants exist only to feed those calls and are never exposed.
 * Callers take the finished codes from here rather than rebuilding them. Function numbers 0x0
 * through 0x18 are each used exactly once, so the codes differ only in that argument.
 */
namespace Alnotor.Warehouse.Compact
{
    // Useful constants from Cipherlab SDK
    public class CipherLab9200SDLCommon
    {
        /// <summary>
        /// Device type given as the first argument to every code below, so changing it alters all
        /// of them at once.
        /// </summary>
        private const uint FILE_DEVICE_UNKNOWN = 0x22;

        // Define the method codes for how buffers are passed for I/O and FS controls.
        private const uint METHOD_BUFFERED = 0;

        // Define the access check value for any access.
        // The FILE_READ_ACCESS and FILE_WRITE_ACCESS constants are also defined in ntioapi.h as
        // FILE_READ_DATA and FILE_WRITE_DATA. The values for these constants *must* always be in sync.
        private const uint FILE_ANY_ACCESS = 0;

        /// <summary>
        /// Function number 0x12 fills the gap between 0x11 and 0x13 below. Unlike every other code
        /// here, this field is per instance, so it is read through an object of the class and is
        /// computed again for each one constructed.
        /// </summary>
        public readonly uint IOCTL_SDL_SET_DECODE_BUFFER = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x12, METHOD_BUFFERED, FILE_ANY_ACCESS);
        /// <summary>
        /// From here on the codes are static and readonly, computed once when the type is
        /// initialized and fixed after that. They run in function-number order from 0x0 upward.
        /// </summary>
        public static readonly uint IOCTL_SDL_CLEAR_EVENT_FLAGS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x0, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_CONNECT = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x1, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_CONTROL_SCANNER = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x2, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_DISCONNECT = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x3, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_ALL_PARAMETERS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x4, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_MAX_SCANNERS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x5, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_PARAMETER_DEFAULTS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x6, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_PARAMETERS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x7, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_PROPERTY = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x8, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_SCAN_MODE = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x9, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_SCANNER_LIST = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xA, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_GET_SW_VERSION = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xB, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_READ_DECODE_DATA = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xC, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_READ_ERROR_CODE = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xD, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_READ_EVENT_FLAGS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xE, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_READ_IMAGE = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0xF, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_RESET_SCANNER = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x10, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_SEND_SCANNER_COMMAND = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x11, METHOD_BUFFERED, FILE_ANY_ACCESS);
        /// <summary>
        /// Numbering resumes at 0x13 because 0x12 is the instance field above; reusing a function
        /// number would give two names the same code.
        /// </summary>
        public static readonly uint IOCTL_SDL_SET_IMAGE_BUFFER = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x13, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_SET_PARAMETER_DEFAULTS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x14, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_SET_PARAMETERS = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x15, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_SET_SCAN_MODE = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x16, METHOD_BUFFERED, FILE_ANY_ACCESS);
        public static readonly uint IOCTL_SDL_START_SESSION = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x17, METHOD_BUFFERED, FILE_ANY_ACCESS);
        /// <summary>
        /// 0x18 is the highest function number used, so a new code would take 0x19 to stay
        /// distinct.
        /// </summary>
        public static readonly uint IOCTL_SDL_STOP_SESSION = Alnotor.NativeMethods.CTL_CODE(FILE_DEVICE_UNKNOWN, 0x18, METHOD_BUFFERED, FILE_ANY_ACCESS);
    }
}
