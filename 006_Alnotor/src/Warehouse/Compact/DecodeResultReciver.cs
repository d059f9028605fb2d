/*
 * Receives scan results from the scanner library callback, uses only the first result, and passes
 * its text, symbology, cropped image and adjusted bounds to a caller-supplied delegate. On the
 * first usable result it decodes that result's bitmap again to compute an offset correction, which
 * it reuses for the rectangles of later results. It drops results outside the scan area and
 * results that repeat the previous text within 300 ms. Code 128 with FNC1 right after the start
 * code, and Data Matrix whose first raw byte is 0xE8, are re-decoded from their raw bytes and
 * reported as their GS1 variants.
 */
using System;
using System.Collections.Generic;
using Android.Graphics;
using Com.Galvorio.Torrelio.ML.Scan;
using Alnotor.Barcoding;
using Alnotor.Warehouse;
using DISCOMPACT = Alnotor.Compact.Common;
using Alnotor.Warehouse.Compact.BitDecoding;

using _Object = Java.Lang.Object;

#nullable enable
namespace Alnotor.Warehouse.Compact
{
    class DecodeResultReciver : _Object, Com.Galvorio.Torrelio.Hmsscankit.IOnResultCallback
    {
        readonly Action<string?, string?, BarcodeType, Bitmap?, Rect?, List<string>?> _callback;

        const byte GS1_128_FNC1_CODEWORD = 102;
        readonly Rect _scanArea;
        private DateTime LastScanTime = DateTime.Now;
        private readonly TimeSpan ScanDelay = TimeSpan.FromMilliseconds(300);  //300ms
        private string LastScan = string.Empty;

        /// <summary>
        /// Values 103 to 105 are the Code 128 start codewords, which are matched against the first
        /// raw byte.
        /// </summary>
        private readonly HashSet<byte> GS1_128StartCodes = new()
        {
            103, 104, 105
        };

        /// <summary>
        /// When both values are Int32.MinValue, the correction has not been computed yet; OnResult
        /// retries the calculation on each result until it succeeds and drops results until then.
        /// </summary>
        private int Xcorrection = Int32.MinValue;
        private int Ycorrection = Int32.MinValue;

        public DecodeResultReciver(Action<string?, string?, BarcodeType, Bitmap?, Rect?, List<string>?> callback, Rect scanArea) : base()
        {
            _callback = callback;
            _scanArea = scanArea;
        }

        public void OnResult(TorrelioScan[]? p0)
        {
            if (p0 == null || p0.Length == 0 || p0[0] == null || string.IsNullOrEmpty(p0[0].OriginalValue))
            {
                return;
            }
            if (Xcorrection == Int32.MinValue && Ycorrection == Int32.MinValue)
            {
                if (!CalculateCorrectionValues(p0[0]))
                {
                    return;
                }
            }
            var barcodeRect = CreateCorrectBarcodeBorder(p0[0].BorderRect);
            if (!IsBarcodeInViewArea(barcodeRect))
            {
                return;
            }
            // Suppression applies only to identical text within ScanDelay. A different code is
            // reported at once, and the same code is reported again once 300 ms have passed since
            // the last accepted scan.
            if (DateTime.Now - LastScanTime <= ScanDelay && LastScan == p0[0].OriginalValue)
            {
                return;
            }
            LastScanTime = DateTime.Now;
            LastScan = p0[0].OriginalValue;
            BarcodeType type = GetBarcodeType(p0[0].ScanType);
            string data = p0[0].OriginalValue;
            byte[] originalBytes = p0[0].GetOriginValueByte();
            string encodedData = data;
            List<string> encodings = new ();

            if (type == BarcodeType.Code128)
            {
                // A start codeword followed directly by FNC1 (102) marks GS1-128. If the re-decode
                // returns nothing, the type still changes but the library's own text is kept.
                if (originalBytes != null && originalBytes.Length >= 4 &&
                    GS1_128StartCodes.Contains(originalBytes[0]) && originalBytes[1] == GS1_128_FNC1_CODEWORD)
                {
                    type = BarcodeType.GS1_128;
                    string? torrelioDecoded = Code128CodewordParser.Decode(originalBytes, out List<string> torrelioEncodings);
                    if (!string.IsNullOrEmpty(torrelioDecoded))
                    {
                        encodedData = torrelioDecoded;
                        encodings = torrelioEncodings;
                        data = encodedData;
                    }
                }
            }
            else if (type == BarcodeType.Datamatrix)
            {
                if (originalBytes != null && originalBytes.Length > 0 && originalBytes[0] == 0xE8)   //strange char appears instead of #29 (GS)
                {
                    encodedData = DecodedBitStreamParser.Decode(originalBytes, out encodings);
                    // data loses the leading 'è' and group separators, while encodedData keeps
                    // them.
                    data = encodedData.TrimStart('è').TrimStart('\x1D');  //Remove it

                    //Since the TORRELIO ScanKit library does not correctly defines the symbology of this barcode,
                    //we are changing it to GS1 Data Matrix.
                    type = BarcodeType.GS1_Datamatrix; 
                }
            }

            // The crop is taken before the library bitmap is disposed, and the delegate receives
            // only the cropped bitmap.
            var croppedBitmap = DISCOMPACT.BitmapDrawer.CropBitmap(p0[0].OriginalBitmap, _scanArea);
            p0[0].OriginalBitmap.Dispose();
            _callback(data, encodedData, type, croppedBitmap, barcodeRect, encodings);
        }

        bool IsBarcodeInViewArea(Rect barcodeRect)
        {
            // The comparisons are strict, so a border touching an edge of the scan area counts as
            // outside; this includes the margin added by CreateCorrectBarcodeBorder.
            return barcodeRect.Top > 0 && barcodeRect.Left > 0 &&
                   barcodeRect.Bottom < _scanArea.Height() && barcodeRect.Right < _scanArea.Width();
        }

        bool CalculateCorrectionValues(TorrelioScan scan)
        {
            if (scan.OriginalBitmap == null)
            {
                return false;
            }
            var resultFill = Com.Galvorio.Torrelio.Hmsscankit.ScanUtil.DecodeWithBitmap(
                Alnotor.Common.Context, scan.OriginalBitmap, null);
            if (resultFill == null || resultFill.Length == 0 || resultFill[0] == null ||
                string.IsNullOrEmpty(resultFill[0].OriginalValue))
            {
                return false;
            }
            if ((resultFill[0].OriginalValue) != scan.OriginalValue)
            {
                return false;
            }
            // For example, a library left of 50, a scan area left of 100 and a full-bitmap left of
            // 170 give an Xcorrection of 20.
            Xcorrection = resultFill[0].BorderRect.Left - (scan.BorderRect.Left + _scanArea.Left);
            Ycorrection = resultFill[0].BorderRect.Top - (scan.BorderRect.Top + _scanArea.Top);
            return true;
        }

        Rect CreateCorrectBarcodeBorder(Rect border)
        {
            var resources = Alnotor.Common.Context.Resources;
            var metrics = resources.DisplayMetrics;
            // This is one dp in pixels for the display. The border grows by 10 dp on every side,
            // which is 30 px at a density of 3.0.
            float scaledDiaPx = Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 1, metrics);
            int mmToPx = Convert.ToInt32(10 * scaledDiaPx);
            var rect = new Rect()
            {
                Left = border.Left + Xcorrection - mmToPx,
                Right = border.Right + Xcorrection + mmToPx,
                Top = border.Top + Ycorrection - mmToPx,
                Bottom = border.Bottom + Ycorrection + mmToPx
            };
            return rect;
        }

        /// <summary>
        /// Maps the library's bit-flag type numbers to BarcodeType; any other number, including a
        /// combination of flags, becomes (BarcodeType)(-1).
        /// </summary>
        BarcodeType GetBarcodeType(int typeId) => typeId switch
        {
            1 => BarcodeType.QR_Code,
            2 => BarcodeType.Aztec,
            4 => BarcodeType.Datamatrix,
            8 => BarcodeType.PDF417,
            16 => BarcodeType.Code39,
            32 => BarcodeType.Code93,
            64 => BarcodeType.Code128,
            128 => BarcodeType.EAN13,
            256 => BarcodeType.EAN8,
            1024 => BarcodeType.UPC_A,
            2048 => BarcodeType.UPC_E,
            4096 => BarcodeType.Codabar,
            _ => (BarcodeType)(-1)
        };
    }
}
