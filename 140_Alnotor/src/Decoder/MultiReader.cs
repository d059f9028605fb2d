/*
 * Picks one barcode reader at a time from an ordered list and returns the first result any of them
 * decodes, or null if none does. The Hints setter chooses the list: it adds only the readers for
 * the requested formats, or a default set of six when no formats are given. Each decode path
 * resets every reader before using it and treats any exception as "no result", so a failing reader
 * never stops the others from being tried. The LuminanceSource path binarizes the image itself
 * and, if TryInverted is set, also tries the inverted image for DataMatrixReader.
 */
using System;
using System.Collections.Generic;

using Com.Alnotor.Zxing;
using Com.Alnotor.Zxing.Aztec;
using Com.Alnotor.Zxing.Datamatrix;
using Com.Alnotor.Zxing.Maxicode;
using Com.Alnotor.Zxing.Oned;
using Com.Alnotor.Zxing.Qrcode;
using Com.Alnotor.Zxing.Pdf417;
using Com.Alnotor.Zxing.Common;

namespace Alnotor.Decoder
{
    /// <summary>
    /// Implements IReader on top of Java.Lang.Object, so it can be passed wherever the library
    /// expects a single reader.
    /// </summary>
    public sealed class MultiReader: Java.Lang.Object, Com.Alnotor.Zxing.IReader
    {
        /// <summary>
        /// Last map given to the Hints setter; null means no hints. decodeInternal reads only the
        /// result point callback from it.
        /// </summary>
        private IDictionary<Com.Alnotor.Zxing.DecodeHintType, Object> hints;
        /// <summary>
        /// Readers tried first to last; the first non-null result wins, so their order sets
        /// precedence when an image could match more than one format.
        /// </summary>
        private IList<Com.Alnotor.Zxing.IReader> readers;

        /// <summary>
        /// This version of decode honors the intent of Reader.decode(BinaryBitmap) in that it
        /// passes null as a hint to the decoders. However, that makes it inefficient to call repeatedly.
        /// Use setHints() followed by decodeWithState() for continuous scan applications.
        /// </summary>
        /// <param name="image">The image to decode.</param>
        /// <returns>The contents of the image.</returns>
        public Com.Alnotor.Zxing.Result Decode(Com.Alnotor.Zxing.BinaryBitmap image)
        {
            // Assigning null rebuilds the default six-reader list, discarding any list built from
            // earlier hints, so each call builds new reader objects.
            Hints = null;
            return decodeInternal(image);
        }

        public MultiReader()
        {
            // InitHints builds QR, DataMatrix, PDF417 and 1D readers but no Aztec or MaxiCode
            // reader, unlike the setter's default list; that list stays in use until Hints is
            // assigned.
            InitHints(null);
        }

        /// <summary>
        /// Read only by the LuminanceSource path, and there only for DataMatrixReader.
        /// </summary>
        public bool TryInverted { get; set; }

        /// <summary>
        /// Decode an image using the hints provided. Does not honor existing state.
        /// </summary>
        /// <param name="image">The image to decode.</param>
        /// <param name="hints">The hints to use, clearing the previous state.</param>
        /// <returns>The contents of the image.</returns>
        public Com.Alnotor.Zxing.Result Decode(Com.Alnotor.Zxing.BinaryBitmap image, IDictionary<Com.Alnotor.Zxing.DecodeHintType, Object> hints)
        {
            // The new hints replace both the stored map and the reader list before decoding.
            Hints = hints;
            return decodeInternal(image);
        }

        /// <summary>
        /// Decode an image using the state set up by calling setHints() previously. Continuous scan
        /// clients will get a <b>large</b> speed increase by using this instead of decode().
        /// </summary>
        /// <param name="image">The image to decode.</param>
        /// <returns>The contents of the image.</returns>
        public Com.Alnotor.Zxing.Result DecodeWithState(Com.Alnotor.Zxing.BinaryBitmap image)
        {
            // Make sure to set up the default state so we don't crash
            if (readers == null)
            {
                // Builds the default reader list only when none exists; an existing list from
                // earlier hints is reused as is.
                Hints = null;
            }
            return decodeInternal(image);
        }

        private void InitHints(IDictionary<DecodeHintType, Object> hints)
        {
            // Leaves a non-empty list alone; the hints map is passed only to the 1D reader.
            if (this.readers == null || this.readers.Count == 0)
            {
                this.readers = new List<IReader>();
                this.readers.Add(new QRCodeReader());
                this.readers.Add(new DataMatrixReader());
                this.readers.Add(new PDF417Reader());
                this.readers.Add(new MultiFormatOneDReader(hints));
            }
        }

        public IDictionary<Com.Alnotor.Zxing.DecodeHintType, Object> Hints
        {
            set
            {
                this.hints = value;
                bool tryHarder = hints != null && hints.ContainsKey(Com.Alnotor.Zxing.DecodeHintType.TryHarder);
                // The value under PossibleFormats is cast to IList<BarcodeFormat>, so any other
                // type throws InvalidCastException here.
                IList<Com.Alnotor.Zxing.BarcodeFormat> formats = hints == null || !hints.ContainsKey(DecodeHintType.PossibleFormats) ? null : (IList<BarcodeFormat>)hints[DecodeHintType.PossibleFormats];
                if (formats != null)
                {
                    // True if any of the eleven listed 1D formats is requested; all of them are
                    // handled by one MultiFormatOneDReader.
                    bool addOneDReader = formats.Contains(BarcodeFormat.UpcA) || formats.Contains(BarcodeFormat.UpcE) || formats.Contains(BarcodeFormat.Ean13) ||
                            formats.Contains(BarcodeFormat.Ean8) || formats.Contains(BarcodeFormat.Codabar) || formats.Contains(BarcodeFormat.Code39) ||
                            formats.Contains(BarcodeFormat.Code93) || formats.Contains(BarcodeFormat.Code128) || formats.Contains(BarcodeFormat.Itf) ||
                            formats.Contains(BarcodeFormat.Rss14) || formats.Contains(BarcodeFormat.RssExpanded);
                    // Readers are added in a fixed order, whatever the order of the formats list:
                    // formats {Code128, QrCode} give [QRCodeReader, MultiFormatOneDReader].
                    readers = new List<IReader>();
                    if (formats.Contains(BarcodeFormat.QrCode))
                    {
                        readers.Add(new QRCodeReader());
                    }
                    if (formats.Contains(BarcodeFormat.DataMatrix))
                    {
                        readers.Add(new DataMatrixReader());
                    }
                    if (formats.Contains(BarcodeFormat.Aztec))
                    {
                        readers.Add(new AztecReader());
                    }
                    if (formats.Contains(BarcodeFormat.Pdf417))
                    {
                        readers.Add(new PDF417Reader());
                    }
                    if (formats.Contains(BarcodeFormat.Maxicode))
                    {
                        readers.Add(new MaxiCodeReader());
                    }
                    if (addOneDReader)
                    {
                        readers.Add(new MultiFormatOneDReader(hints));
                    }
                }

                // Falls back to all six readers when no formats were given, or when none of the
                // requested formats maps to a reader (for example an empty list).
                if (formats == null || readers == null || readers.Count == 0)
                {
                    this.readers = new List<IReader>();
                    this.readers.Add(new QRCodeReader());
                    this.readers.Add(new DataMatrixReader());
                    this.readers.Add(new AztecReader());
                    this.readers.Add(new PDF417Reader());
                    this.readers.Add(new MaxiCodeReader());
                    this.readers.Add(new MultiFormatOneDReader(hints));
                }
            }
        }

        /// <summary>
        /// Forwards Reset to every reader; does nothing if no list exists.
        /// </summary>
        public void Reset()
        {
            if (readers != null)
            {
                foreach (Com.Alnotor.Zxing.IReader reader in readers)
                {
                    reader.Reset();
                }
            }
        }

        /// <summary>
        /// This method determines which binarizer to use.
        /// The default is {@link HybridBinarizer}.
        /// </summary>
        /// <param name="luminanceSource">LuminanceSource to binarize.</param>
        /// <returns>Binarizer instance.</returns>
        private Binarizer CreateBinarizer(LuminanceSource luminanceSource)
        {
            // A new HybridBinarizer is built for each source, so no binarization state is shared
            // between calls.
            return new Com.Alnotor.Zxing.Common.HybridBinarizer(luminanceSource);
        }

        /// <summary>
        /// Tries decoding and, if allowed, rotates the source counter-clockwise between tries. With
        /// pass fixed at 1, the first try always hits the break, so only one decode runs.
        /// </summary>
        public Com.Alnotor.Zxing.Result Decode(LuminanceSource luminanceSource)
        {
            Com.Alnotor.Zxing.Result result = null;

            for (int rotation = 0, pass = 1; rotation < pass; rotation++)
            {
				result = decodeInternal(luminanceSource);
                // Stops on a result, on the last pass, or when the source cannot be rotated.
                if (result != null || rotation + 1 == pass || !luminanceSource.IsRotateSupported)
                {
                    break;
                }

                luminanceSource = luminanceSource.RotateCounterClockwise();
            }

            return result;
        }

        private Com.Alnotor.Zxing.Result decodeInternal(LuminanceSource luminanceSource)
        {
            // read all readers
            if (readers != null)
            {
                // One bitmap is built per call and shared by all readers.
                var binaryBitmap = new BinaryBitmap(CreateBinarizer(luminanceSource));
                // The callback is only used if the hint holds an IResultPointCallback; any other
                // type throws InvalidCastException.
                var callback = hints != null && hints.ContainsKey(DecodeHintType.NeedResultPointCallback) ? (IResultPointCallback)hints[DecodeHintType.NeedResultPointCallback] : null;
                for (int i = 0; i < readers.Count; i++)
                {
                    Com.Alnotor.Zxing.IReader reader = readers[i];

                    // Resetting before each try clears state a reader may hold from an earlier
                    // image.
                    reader.Reset();
                    Com.Alnotor.Zxing.Result rawResult = null;
                    // Any exception from a reader counts as "not found", so the loop goes on to
                    // the next reader.
                    try
                    {
                        rawResult = reader.Decode(binaryBitmap);
                    }
                    catch (Exception)
                    {
                    }

                    if (rawResult != null)
                    {
                        return rawResult;
                    }

                    // For DataMatrixReader only, a second try is made on the inverted source,
                    // which has its own binarizer; its exceptions are also treated as no result.
                    if (TryInverted && reader is DataMatrixReader)
                    {
                        //try invert image
                        var binaryBitmapInvert = new BinaryBitmap(CreateBinarizer(luminanceSource.Invert()));
                        try
                        {
                            rawResult = reader.Decode(binaryBitmapInvert);
                        }
                        catch (Exception)
                        {
                        }
                        if (rawResult != null)
                        {
                            return rawResult;
                        }
                    }

                    // After each reader that finds nothing, the callback is called with a null
                    // point.
                    if (callback != null)
                    {
                        callback.FoundPossibleResultPoint(null);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same reader loop as above, but on the bitmap the caller gave, with no inverted retry.
        /// </summary>
        private Com.Alnotor.Zxing.Result decodeInternal(BinaryBitmap image)
        {
            if (readers != null)
            {
                var callback = hints != null && hints.ContainsKey(DecodeHintType.NeedResultPointCallback) ? (IResultPointCallback)hints[DecodeHintType.NeedResultPointCallback] : null;
                for (int i = 0; i < readers.Count; i++)
                {
                    Com.Alnotor.Zxing.IReader reader = readers[i];

                    reader.Reset();
                    Com.Alnotor.Zxing.Result rawResult = null;
                    try
                    {
                        rawResult = reader.Decode(image);
                    }
                    catch (Exception)
                    {
                    }

                    if (rawResult != null)
                    {
                        return rawResult;
                    }

                    if (callback != null)
                    {
                        callback.FoundPossibleResultPoint(null);
                    }
                }
            }
            return null;
        }

    }
}
