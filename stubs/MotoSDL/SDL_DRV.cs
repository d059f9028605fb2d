// Stand-in for SDL_DRV, the wrapper of Motorola's Scanner Driver Layer (the imager's driver DLL) that 090's MotoSDL
// SDLScanner calls: only the members it calls. No imager is attached to these machines, so the stand-in plays one idle
// imager: one scanner handle, the scan mode it is set to, no events pending; every call succeeds.
using System;

namespace MotoSDL
{
    public static class SDL_DRV
    {
        public enum SDL_MODE { SDL_MODE_DECODE, SDL_MODE_SNAPSHOT, SDL_MODE_VIDEO, SDL_MODE_MAX }

        public enum SDL_PROPERTY { SDL_PROP_MODEL_NUM, SDL_PROP_SERIAL_NUM }

        public enum SDL_STAT { SDL_STAT_SUCCESS }

        public struct SDL_ImageDescriptor_s { public IntPtr pFrame; public uint udwActLength; }

        public struct SDL_IO_SetBuffer_s { public IntPtr Scanner; public IntPtr pBuf; public uint udwMaxLength; }

        public struct SDL_IO_ClearEventFlags_s { public IntPtr Scanner; public uint ClearMask; }

        public struct SDL_IO_ReadBuffer_s { public IntPtr Scanner; public IntPtr pBuf; public uint udwLen; public uint udwStatus; }

        public struct SDL_IO_GetProperty_s { public IntPtr Scanner; public SDL_PROPERTY PropertyID; }

        public struct SDL_IO_SetParameters_s { public IntPtr Scanner; public IntPtr pBuf; public uint udwLength; }

        public struct SDL_IO_GetParameters_s { public IntPtr Scanner; public IntPtr pParamList; public uint udwListCount; }

        public struct SDL_IO_SetScanMode_s { public IntPtr Scanner; public SDL_MODE NewMode; }

        /// <summary>The driver's worker: the event it signals when the imager has news.</summary>
        public class Worker { public IntPtr hEventGen; }

        public static Worker curWorker = new Worker();

        public static event EventHandler onImageReady;
        public static event EventHandler onGeneralEvent;

        static SDL_MODE mode = SDL_MODE.SDL_MODE_DECODE;

        public static bool GetMaxScanners(ref uint count) { count = 1; return true; }

        public static bool GetScannerList(ref IntPtr[] scanners, ref uint count)
        {
            scanners[0] = (IntPtr)1;
            count = 1;
            return true;
        }

        public static bool Connect(IntPtr scanner) { return true; }
        public static bool Disconnect(IntPtr scanner) { return true; }
        public static void Unload() { }
        public static bool StartSession(IntPtr scanner) { return true; }
        public static bool StopSession(IntPtr scanner) { return true; }
        public static bool SetDecodeBuffer(SDL_IO_SetBuffer_s buffer) { return true; }
        public static bool SetImageBuffer(SDL_IO_SetBuffer_s buffer) { return true; }
        public static bool SetScanMode(SDL_IO_SetScanMode_s io) { mode = io.NewMode; return true; }
        public static bool GetScanMode(IntPtr scanner, ref SDL_MODE current) { current = mode; return true; }
        public static bool SetParameters(SDL_IO_SetParameters_s io) { return true; }
        public static bool SetParameterDefaults(IntPtr scanner) { return true; }
        public static bool GetParameters(SDL_IO_GetParameters_s io, IntPtr buffer, ref uint length) { return true; }
        public static bool GetProperty(SDL_IO_GetProperty_s io, IntPtr buffer, ref uint length) { return true; }
        public static bool ReadEventFlags(IntPtr scanner, ref uint events) { events = 0; return true; }
        public static bool ClearEventFlags(SDL_IO_ClearEventFlags_s io) { return true; }
        public static bool ReadErrorCode(IntPtr scanner, ref uint code) { code = 0; return true; }
        public static bool ReadDecodeData(IntPtr scanner, ref SDL_IO_ReadBuffer_s io) { io.udwLen = 0; return true; }
        public static bool ReadImage(IntPtr scanner, ref SDL_ImageDescriptor_s image) { return false; }
    }
}
