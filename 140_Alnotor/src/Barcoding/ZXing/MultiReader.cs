/*
 * Decodes a barcode by trying a list of format readers in order and returning the first result any
 * of them produces. The reader list is shared state: the constructor builds a default of four
 * readers, and assigning Hints rebuilds it from the requested formats. Decode with only a bitmap
 * switches to the six-reader set, Decode with hints builds the list from them, and DecodeWithState
 * keeps whatever list is current. Both decodeInternal overloads walk the list, resetting each
 * reader and treating a thrown exception as a miss; the luminance overload can also retry
 * DataMatrix on an inverted image.
 */
using System;
using System.Collections.Generic;
using Com.Alnotor.Zxing;
using Com.Alnotor.Zxing.Common;
using Com.Alnotor.Zxing.Datamatrix;
using Com.Alnotor.Zxing.Maxicode;
using Com.Alnotor.Zxing.Oned;
using Com.Alnotor.Zxing.Pdf417;
using Com.Alnotor.Zxing.Qrcode;
using Alnotor.Diagnostics;
using Com.Alnotor.Zxing.Aztec;

namespace Alnotor.Barcoding.ZXing
{
  /// <summary>
  /// Ридер, последовательно пробующий несколько декодеров
  /// </summary>
  public sealed class MultiReader : Java.Lang.Object, IReader
  {
    /// <summary>
    /// Пробовать инвертированное изображение для DataMatrix
    /// </summary>
    public bool TryInverted { get; set; }

    /// <summary>
    /// параметры
    /// </summary>
    private IDictionary<DecodeHintType, object> hints;

    /// <summary>
    /// список допустимых ридеров
    /// </summary>
    private IList<IReader> readers;

    /// <summary>
    /// конструктор
    /// </summary>
    public MultiReader()
    {
      // Readers are still null here, so this builds QR, DataMatrix, PDF417 and a 1D reader with
      // null hints; Aztec and MaxiCode only appear in lists built by the Hints setter.
      InitHints(null);
    }

    /// <summary>
    /// Основной метод, сбрасывает параметры и декодирует баркод
    /// </summary>
    /// <param name="image"></param>
    /// <returns></returns>
    public Result Decode(BinaryBitmap image)
    {
      // Clearing hints resets the reader list to the full default set.
      Hints = null;
      return decodeInternal(image);
    }

    /// <summary>
    /// Основной метод, декодирует баркод
    /// </summary>
    /// <param name="image">сырые данные</param>
    /// <param name="hints">параметры обработки</param>
    /// <returns>результат</returns>
    public Result Decode(BinaryBitmap image, IDictionary<DecodeHintType, System.Object> hints)
    {
      // The list built from these hints stays in place after this call, so a later DecodeWithState
      // reuses it.
      Hints = hints;
      return decodeInternal(image);
    }

    /// <summary>
    /// Unlike both Decode overloads, this does not rebuild the reader list; it reuses the list from
    /// the constructor or the last Hints assignment and falls back to the six-reader set only when
    /// no list exists.
    /// </summary>
    public Result DecodeWithState(BinaryBitmap image)
    {
      // Make sure to set up the default state so we don't crash
      if (readers == null)
      {
        Hints = null;
      }
      return decodeInternal(image);
    }

    /// <summary>
    /// Инициализация параметров декодирования
    /// </summary>
    /// <param name="hints">параметры</param>
    private void InitHints(IDictionary<DecodeHintType, Object> hints)
    {
      // An existing non-empty list is kept as is, and the hints argument is then not used.
      if (readers == null || readers.Count == 0)
      {
        readers = new List<IReader>();
        readers.Add(new QRCodeReader());
        readers.Add(new DataMatrixReader());
        readers.Add(new PDF417Reader());
        // all
        readers.Add(new MultiFormatOneDReader(hints));
      }
    }

    /// <summary>
    /// Установка парамтеров декодирования
    /// </summary>
    public IDictionary<DecodeHintType, System.Object> Hints
    {
      set
      {
        hints = value;
        bool tryHarder = hints != null && hints.ContainsKey(DecodeHintType.TryHarder);
        // The PossibleFormats value is cast directly, so it must be an IList<BarcodeFormat>; any
        // other type throws InvalidCastException here.
        IList<BarcodeFormat> formats = hints == null || !hints.ContainsKey(DecodeHintType.PossibleFormats) ? null : (IList<BarcodeFormat>)hints[DecodeHintType.PossibleFormats];
        if (formats != null)
        {
          // Any one of these 1D formats is enough to add the single MultiFormatOneDReader that
          // covers them all.
          bool addOneDReader = formats.Contains(BarcodeFormat.UpcA) ||
              formats.Contains(BarcodeFormat.UpcE) ||
              formats.Contains(BarcodeFormat.Ean13) ||
              formats.Contains(BarcodeFormat.Ean8) ||
              formats.Contains(BarcodeFormat.Codabar) ||
              formats.Contains(BarcodeFormat.Code39) ||
              formats.Contains(BarcodeFormat.Code93) ||
              formats.Contains(BarcodeFormat.Code128) ||
              formats.Contains(BarcodeFormat.Itf) ||
              formats.Contains(BarcodeFormat.Rss14) ||
              formats.Contains(BarcodeFormat.RssExpanded);
          // Readers are added in a fixed priority order regardless of the order in the formats
          // list. For example, {Ean13, QrCode} gives QRCodeReader first, then the 1D reader.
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
          // 1D ридер в конце
          if (addOneDReader)
          {
            // The 1D reader receives the whole hints dictionary, so it can apply the same format
            // restriction internally.
            readers.Add(new MultiFormatOneDReader(hints));
          }
        }
        // Reached when no formats were given, or when none of the given formats is handled
        // here; then all six readers are used.
        if (formats == null || readers == null || readers.Count == 0)
        {
          readers = new List<IReader>();
          readers.Add(new QRCodeReader());
          readers.Add(new DataMatrixReader());
          readers.Add(new AztecReader());
          readers.Add(new PDF417Reader());
          readers.Add(new MaxiCodeReader());

          // 1D ридер в конце
          readers.Add(new MultiFormatOneDReader(hints));
        }

      }
    }

    /// <summary>
    /// Сброс состояния декодирования
    /// </summary>
    public void Reset()
    {
      // Forwards the reset to every reader in the current list; nothing happens before a list
      // exists.
      if (readers != null)
      {
        foreach (Com.Alnotor.Zxing.IReader reader in readers)
        {
          reader.Reset();
        }
      }
    }

    /// <summary>
    /// Фабричный метод
    /// </summary>
    /// <param name="luminanceSource"> </param>
    private Binarizer CreateBinarizer(LuminanceSource luminanceSource)
    {
      // Every BinaryBitmap built in this class uses this binarizer, including the one for the
      // inverted retry.
      return new HybridBinarizer(luminanceSource);
    }

    /// <summary>
    /// Основное декодирование
    /// </summary>
    /// <param name="luminanceSource"></param>
    /// <returns></returns>
    public Result Decode(LuminanceSource luminanceSource)
    {
      Result result = null;
      // Because tries is 1, the break runs after the first attempt and RotateCounterClockwise is
      // not reached unless tries is raised.
      for (int attempt = 0, tries = 1; attempt < tries; attempt++)
      {
        result = decodeInternal(luminanceSource);
        if (result != null || 
          attempt + 1 == tries || 
          !luminanceSource.IsRotateSupported)
        {
          break;
        }
        luminanceSource = luminanceSource.RotateCounterClockwise();
      }
      return result;
    }

    /// <summary>
    /// Основное декодирование
    /// </summary>
    /// <param name="luminanceSource"></param>
    /// <returns></returns>
    private Result decodeInternal(LuminanceSource luminanceSource)
    {
      Result result;

      if (readers != null)
      {
        // One bitmap is built and shared by all readers in the loop, so binarization is not
        // repeated for each reader.
        BinaryBitmap image = new BinaryBitmap(CreateBinarizer(luminanceSource));
        IResultPointCallback resultPointCallback = hints == null || !hints.ContainsKey(DecodeHintType.NeedResultPointCallback) ?
            null : (IResultPointCallback)hints[DecodeHintType.NeedResultPointCallback];
        for (int i = 0; i < readers.Count; i++)
        {
          IReader reader = readers[i];
          // Each reader is reset before it decodes, so no state from an earlier image carries over
          // into this attempt.
          reader.Reset();
          result = null;
          try
          {
            // A reader that throws is treated the same as one that returns null, and the loop
            // moves on to the next reader.
            result = reader.Decode(image);
          }
          catch (Exception ex)
          {
          }
          if (result != null)
          {
            return result;
          }

          // The inverted retry runs only after the normal DataMatrix attempt fails, and it uses
          // the same reader with a freshly binarized inverted source.
          if (TryInverted && reader is DataMatrixReader)
          {
            BinaryBitmap invertedImage = new BinaryBitmap(CreateBinarizer(luminanceSource.Invert()));
            try
            {
              result = reader.Decode(invertedImage);
            }
            catch (Exception ex)
            {
            }
            if (result != null)
            {
              return result;
            }
          }

          // After each reader that finds nothing, the callback is notified with a null point.
          if (resultPointCallback != null)
          {
            resultPointCallback.FoundPossibleResultPoint(null);
          }
        }
      }
      return null;
    }

    /// <summary>
    ///  alternative image
    /// </summary>
    /// <param name="image"> binary bitmap as source</param>
    /// <returns></returns>
    private Result decodeInternal(BinaryBitmap image)
    {
      // Same walk as the luminance overload, but TryInverted has no effect here because there is
      // no luminance source to invert.
      if (readers != null)
      {
        IResultPointCallback resultPointCallback = hints == null || !hints.ContainsKey(DecodeHintType.NeedResultPointCallback) ?
          null : (IResultPointCallback)hints[DecodeHintType.NeedResultPointCallback];
        for (int i = 0; i < readers.Count; i++)
        {
          IReader reader = readers[i];
          reader.Reset();
          Result result = null;
          try
          {
            result = reader.Decode(image);
          }
          catch (Exception ex)
          {
          }
          if (result != null)
          {
            return result;
          }
          if (resultPointCallback != null)
          {
            resultPointCallback.FoundPossibleResultPoint(null);
          }
        }
      }
      return null;
    }
  }
}
