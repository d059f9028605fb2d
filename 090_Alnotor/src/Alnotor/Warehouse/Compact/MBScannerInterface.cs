/*
 * Declares the structs and enums used to exchange data with native scanner and imager code. C#
 * structs default to sequential layout, so field order and field types define the memory layout.
 * Reordering or retyping a field changes what native code sees.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Compact
{
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    enum RECV_TYPE
    {
        SPEC_EVENT = 0,
        KEYBOARD_EVENT = 1,
        CLIPBOARD_EVENT = 2
    }

    /// <summary>
    /// SNDANDVIB (3) equals SND (1) bitwise-or VIB (2).
    /// </summary>
    enum SND_TYPE
    {
        MUTE = 0,
        SND = 1,
        VIB = 2,
        SNDANDVIB = 3
    }

    enum SCAN_RESULT
    {
        SCAN_FAIL = 0,
        SCAN_SUCCESS = 1,
    }

    struct MB_BARCODE
    {
        public BARCODE_2DTYPE barcodeType;
        /// <summary>
        /// Marshalled as a pointer to a platform TCHAR string, which is Unicode on Windows CE;
        /// nLength is carried separately from it.
        /// </summary>
        [MarshalAs(UnmanagedType.LPTStr)]
        public string strBarcode;
        public int nLength;
    }

    struct MB_EXPOSURE
    {
        public int Exposure;
        public int MaxExposure;
        public int Gain;
        public int MaxGain;
        public int TargetWhite;
        public int TargetWhiteWindow;
        public int ImageMustConform;
        public int NumUpdates;
        public int FrameRate;
        public int SpecExclusion;
        public int SpecSaturation;
        public int SpecLimit;
        public int FixedExposure;
        public int FixedGain;
        public int FixedFrameRate;
    }

    struct MBIMAGER_CAMERAINFO
    {
        public int nPreviewMaxWidth;
        public int nPreviewMaxHeight;
        public int nPreviewMinWidth;
        public int nPreviewMinHeight;
        public int nImageMaxWidth;
        public int nImageMaxHeight;
    }

    struct MBIMAGER_CAMERAOPTION
    {
        public uint nPreviewX;
        public uint nPreviewY;
        public uint nPreviewWidth;
        public uint nPreviewHeight;
        public IntPtr hWndPreview;
        [MarshalAs(UnmanagedType.LPTStr)]
        public string szFileName;
        public uint nCaptureWidth;
        public uint nCaptureHeight;
        /// <summary>
        /// With no access modifier this field is private, yet it still takes the last slot of the
        /// layout and defaults to SAVE_BMP (0).
        /// </summary>
        MBIMAGER_SAVEMODE saveMode;
    }

    enum MBIMAGER_SAVEMODE
    {
        SAVE_BMP,
        SAVE_JPEG,
        SAVE_TIFF
    }
}
