/*
 * Turns ZPL label graphics into 1-bit System.Drawing bitmaps and back. ParseGRF is the entry point
 * for reading. Labels with ":Z64:" data go through EncodeZ64, which base64-decodes and inflates
 * the data with DecodeZ64, inverts it and copies the rows with ConvertBitsToBitmap. Labels with a
 * "~DG000.GRF," download have their compressed hex expanded directly into locked bitmap memory. In
 * both paths the width comes from ^PW, and the height comes from ^LL or, failing that, from
 * graphic length divided by bytes per row. CreateGFA writes a bitmap out as an uncompressed ^GFA
 * command and disposes that bitmap.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Drawing;

using System.Runtime.InteropServices;
using System.Text;
using System.Drawing.Imaging;
using System.IO;
using System.Collections.Generic;
using Alnotor;
using MelleVia.Printing;
using System.Linq;
using System.IO.Compression;

namespace ZPL_Parser
{
  class Utils
  {
    /// <summary>
    /// Reads the whole stream from its start into a byte array, then restores the original position
    /// of a seekable stream. When the 4096-byte buffer is exactly full, one extra byte is probed.
    /// Only if that byte exists does the buffer double and keep it. For example, a stream of
    /// exactly 4096 bytes ends with the probe returning -1, so the full buffer is returned without
    /// a trim copy.
    /// </summary>
    private static byte[] ReadToEnd(System.IO.Stream stream)
    {
      long originalPosition = 0;

      if (stream.CanSeek)
      {
        originalPosition = stream.Position;
        stream.Position = 0;
      }

      try
      {
        byte[] readBuffer = new byte[4096];

        int totalBytesRead = 0;
        int bytesRead;

        while ((bytesRead = stream.Read(readBuffer, totalBytesRead, readBuffer.Length - totalBytesRead)) > 0)
        {
          totalBytesRead += bytesRead;

          if (totalBytesRead == readBuffer.Length)
          {
            int nextByte = stream.ReadByte();
            if (nextByte != -1)
            {
              byte[] temp = new byte[readBuffer.Length * 2];
              Buffer.BlockCopy(readBuffer, 0, temp, 0, readBuffer.Length);
              Buffer.SetByte(temp, totalBytesRead, (byte)nextByte);
              readBuffer = temp;
              totalBytesRead++;
            }
          }
        }

        byte[] buffer = readBuffer;
        if (readBuffer.Length != totalBytesRead)
        {
          buffer = new byte[totalBytesRead];
          Buffer.BlockCopy(readBuffer, 0, buffer, 0, totalBytesRead);
        }
        return buffer;
      }
      finally
      {
        if (stream.CanSeek)
        {
          stream.Position = originalPosition;
        }
      }
    }

    /// <summary>
    /// Copies packed rows of pixelsBytesPerLine bytes into a new bitmap whose rows are Stride bytes
    /// apart. Only the smaller of the two widths is copied per row. For example, width 100 at 1bpp
    /// needs 13 bytes, but the stride is padded to 16. The source must hold at least height rows.
    /// </summary>
    public static Bitmap ConvertBitsToBitmap(byte[] pixelValues, int pixelsBytesPerLine, PixelFormat pixFormat, int width, int height)
    {
      Bitmap b = new Bitmap(width, height, pixFormat);
      BitmapData bmData = b.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadWrite, pixFormat);

      try
      {
        IntPtr pNative = bmData.Scan0;

        int counter = 0;
        int rowCopyLen = Math.Min(pixelsBytesPerLine, bmData.Stride);
        for (int i = 0; i < height; i++)
        {
          Marshal.Copy(pixelValues, counter, pNative, rowCopyLen);
          pNative += bmData.Stride;
          counter += pixelsBytesPerLine;
        }
      }
      finally
      {
        b.UnlockBits(bmData);
      }

      return b;
    }

    /// <summary>
    /// Skips the two zlib header bytes because DeflateStream reads only raw deflate data. Any
    /// failure, including bad base64, returns null instead of throwing.
    /// </summary>
    public static byte[] DecodeZ64(string zplBase64)
    {
      try
      {
        byte[] zpl = Convert.FromBase64String(zplBase64);

        var input = new MemoryStream(zpl);
        input.ReadByte(); // zlib header
        input.ReadByte();
        using (var ds = new DeflateStream(input, CompressionMode.Decompress))
        {
          var aus = new MemoryStream();
          ds.CopyTo(aus);
          var result = aus.ToArray();
          return result;
        }
      }
      catch (Exception ex)
      {
        return null;
      }
    }

    /// <summary>
    /// Parses the decimal text between "^LL" and the next CRLF, so "^LL0786\r\n" gives 786. Without
    /// a following CRLF the Substring call throws, and ParseGRF and EncodeZ64 catch that to fall
    /// back to a computed height.
    /// </summary>
    public static int GetHeight(string zpl)
    {
      // example: ^PW528^LL0786
      int ind = zpl.IndexOf("^LL");
      zpl = zpl.Substring(ind + 3);
      ind = zpl.IndexOf("\r\n");
      zpl = zpl.Substring(0, ind);
      return Convert.ToInt32(zpl, 10);
    }

    /// <summary>
    /// Takes the decimal text after "^PW" up to the next CRLF, so the number must end the line.
    /// </summary>
    public static int GetWidth(string zpl)
    {
      // example: ^PW528
      int ind = zpl.IndexOf("^PW");
      zpl = zpl.Substring(ind + 3);
      ind = zpl.IndexOf("\r\n");
      zpl = zpl.Substring(0, ind);
      return Convert.ToInt32(zpl, 10);
    }

    /// <summary>
    /// Takes the base64 text between ":Z64:" and the next colon, decodes it, and reads its size
    /// parameters from the ^GF line. Any exception is logged and yields null.
    /// </summary>
    public static Bitmap EncodeZ64(string zpl)
    {
      int offset = zpl.IndexOf(":Z64:") + 5;
      try
      {
        string zplBase64 = zpl.Substring(offset, zpl.Length - offset);
        zplBase64 = zplBase64.Substring(0, zplBase64.IndexOf(":"));
        byte[] zplBytes = DecodeZ64(zplBase64);

        if (zplBytes == null)
          return null;

        // Inverts every byte so that set ZPL dots become index 0, which the default 1bpp palette
        // shows as black.
        for (int i = 0; i < zplBytes.Length; i++)
          zplBytes[i] ^= 255;

        var ind = zpl.IndexOf("^GF");
        if (ind < 0)
          return null;

        var indE = zpl.IndexOf("\r\n", ind);
        if (indE < 0)
          indE = zpl.Length;

        // For a line like "A,8000,8000,80,:Z64:…", p[2] is 8000 and p[3] is 80 bytes per row. When
        // ^LL is missing, the height then falls back to 8000/80 = 100.
        var line1 = zpl.Substring(ind + 3, indE - ind - 3);
        var p = line1.Split(',');
        if (p.Length < 4)
          return null;

        var z0 = int.Parse(p[2]);
        var z1 = int.Parse(p[3]);

        if (z0 == 0 || z1 == 0)
          throw new Exception(string.Format("Недопустимые значения параметров GraphicLen={0}, BytesPerLine={1}", z0, z1));

        var graphicLen = z0;
        var bytesPerLine = z1;
        var imgWidth = Utils.GetWidth(zpl);
        int imgHeight = 0;

        try
        {
          imgHeight = Utils.GetHeight(zpl);
        }
        catch (Exception)
        {
          imgHeight = graphicLen / bytesPerLine;
        }

        var bmp = Utils.ConvertBitsToBitmap(zplBytes, bytesPerLine, PixelFormat.Format1bppIndexed, imgWidth, imgHeight);
        return bmp;
      }
      catch (Exception ex)
      {
        AppLog.Write("ZPL_Parser.EncodeZ64 exception", ex);
        return null;
      }
    }

    /// <summary>
    /// Empty input returns null. Z64 data is recognised only when ":Z64:" appears after position 0.
    /// Failures while filling the bitmap return null, while any other exception is rethrown wrapped
    /// with the original as its inner exception.
    /// </summary>
    public static Bitmap ParseGRF(string zpl_file)
    {
      try
      {
        Bitmap bmp = null;
        if (zpl_file.Length > 0)
        {

          if (zpl_file.IndexOf(":Z64:",0) > 0)
          {
            try
            {
              bmp = EncodeZ64(zpl_file);
              return bmp;
            }
            catch
            {
              return null;
            }
          }
          string GF = "~DG000.GRF,";
          string zpl_backup = zpl_file;
          int EXIND = zpl_file.IndexOf(GF);
          // Cuts the text from the GRF prefix up to "^XA". Then the first two comma fields are
          // parsed as graphic length and bytes per row, leaving k holding only the hex data. For
          // example, "~DG000.GRF,1600,20,FFFF…" gives 1600 and 20.
          zpl_file = zpl_file.Substring(EXIND, zpl_file.Length - EXIND);
          zpl_file = zpl_file.Substring(0, zpl_file.IndexOf("^XA"));
          int IND = 0;
          string k = zpl_file.Substring(IND + GF.Length, zpl_file.Length - GF.Length);
          int graphicLen = Convert.ToInt32(k.Substring(0, k.IndexOf(",")), 10);
          k = k.Substring(k.IndexOf(",") + 1, k.Length - k.IndexOf(",") - 1);
          int bytesPerLine = Convert.ToInt32(k.Substring(0, k.IndexOf(",")), 10);
          k = k.Substring(k.IndexOf(",") + 1, k.Length - k.IndexOf(",") - 1);

          int imgWidth = GetWidth(zpl_backup);
          int imgHeight = 0;

          try
          {
            imgHeight = GetHeight(zpl_backup);
          }
          catch (Exception)
          {
            imgHeight = graphicLen / bytesPerLine;
          }

          int bytesPerLine2 = bytesPerLine;
          int graphicLen2 = graphicLen;
          bmp = new Bitmap(imgWidth, imgHeight, PixelFormat.Format1bppIndexed);
          BitmapData bmpdata = bmp.LockBits(new Rectangle(0, 0, imgWidth, imgHeight), ImageLockMode.ReadWrite, PixelFormat.Format1bppIndexed);

          try
          {
            int bufferLen = bmpdata.Stride * bmpdata.Height;
            // Writes are bounded by the declared length and by the locked buffer, whichever is
            // smaller.
            int limit = Math.Min(graphicLen2, bufferLen);
            unsafe
            {
              byte* p = (byte*)bmpdata.Scan0.ToPointer();

              // colIndex is the byte being filled, at a pitch of bytesPerLine rather than Stride.
              // leftNibble marks whether the high half is already written. repeatCount accumulates
              // consecutive repeat characters for the next hex digit.
              int colIndex = 0;
              int leftNibble = 0;
              int repeatCount = 0;

              for (int i = 0; i < k.Length; i++)
              {
                if (colIndex > limit) break;
                char val = k[i];
                if (val.IsRepeat())
                {
                  repeatCount += val.GetRepeatCount();
                }
                else
                {
                  // A comma jumps to the start of the next row and leaves the rest of the current
                  // row unwritten.
                  if (val == ',')
                  {//no changes, use to split
                    int x0 = colIndex % bytesPerLine2;
                    colIndex += (bytesPerLine2 - x0);
                  }
                  else
                  {
                    // A colon duplicates the previous row into the current one and moves to the
                    // next row. On the first row offset0 is negative, so decoding stops.
                    if (val == ':')
                    {
                      int x0 = colIndex % bytesPerLine2;
                      int offset0 = colIndex - x0 - bytesPerLine;
                      int offset1 = colIndex - x0;
                      if (offset0 < 0 || offset1 < 0 || offset1 + bytesPerLine > limit)
                        break;
                      for (int j = 0; j < bytesPerLine2; j++)
                        p[offset1++] = p[offset0++];
                      colIndex += (bytesPerLine2 - x0);
                    }
                    else
                    {
                      if (val.IsHex())
                      {
                        // Nibbles fill high half first, so "A5" yields 0xA5. With a repeat count
                        // of 3, "F" gives 0xFF and then a pending 0xF0.
                        byte currValue = val.GetHexValue();
                        if (colIndex < 0 || colIndex >= limit || colIndex + repeatCount > limit) break;
                        if (repeatCount == 0)
                        {
                          if (leftNibble == 0)
                          {
                            p[colIndex] = (byte)(p[colIndex] | (byte)(currValue << 4));
                            leftNibble++;
                          }
                          else
                          {
                            p[colIndex++] |= currValue;
                            leftNibble = 0;
                          }
                        }
                        else
                        {
                          for (int j = 0; j < repeatCount; j++)
                          {
                            if (leftNibble == 0)
                            {
                              p[colIndex] = (byte)(p[colIndex] | (byte)(currValue << 4));
                              leftNibble++;
                            }
                            else
                            {
                              p[colIndex++] |= currValue;
                              leftNibble = 0;
                            }
                          }
                        }
                        repeatCount = 0;
                      }
                    }
                  }
                }
              }

              //invert colors and lay rows out by stride
              byte[] raw = new byte[limit];
              Marshal.Copy(bmpdata.Scan0, raw, 0, limit);
              for (int i = 0; i < bufferLen; i++)
                p[i] = 255;
              int rowLen = Math.Min(bytesPerLine2, bmpdata.Stride);
              for (int r = 0; r < bmpdata.Height; r++)
                for (int j = 0; j < rowLen && r * bytesPerLine2 + j < limit; j++)
                  p[r * bmpdata.Stride + j] = (byte)(raw[r * bytesPerLine2 + j] ^ 255);
            }
          }
          catch
          {
            return null;
          }
          finally
          {
            bmp.UnlockBits(bmpdata);
          }
          return bmp;
        }
        return bmp;
      }
      catch (Exception ex)
      {
        throw new Exception("Ошибка распознавания картинки этикетки. Возможно заданы неверные параметры размеров или печатается недопустимое изображение.", ex);
      }
    }

    /// <summary>
    /// Reverses the bit order of a byte: bit 0 moves to bit 7 and so on. For example, 0x01 becomes
    /// 0x80 and 0x03 becomes 0xC0.
    /// </summary>
    public static byte RotateByte(byte b)
    {
      if (b == 0)
        return 0;
      byte b2 = 0;
      byte bnn = 0x01;
      for (byte i = 0x80; i > 0; i >>= 1)
      {
        if ((b & bnn) != 0)
          b2 |= i;
        bnn <<= 1;
      }
      return b2;
    }

    /// <summary>
    /// Emits every row at full Stride width, including padding. Each byte is inverted so black
    /// pixels become set dots. A 100x50 bitmap with a stride of 16 gives "^GFA,800,800,16,"
    /// followed by 1600 hex characters. The bitmap is always unlocked and disposed, so callers must
    /// not use it afterwards.
    /// </summary>
    public static String CreateGFA(Bitmap bmp, string imagename)
    {
      BitmapData output = null;
      try
      {
        output = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadOnly,
                PixelFormat.Format1bppIndexed);

        byte[] rowBytes = new byte[output.Stride];
        // Each byte becomes two hex characters.
        StringBuilder builder = new StringBuilder(rowBytes.Length * (bmp.Height) * 2 + 1);

        // Read byte by byte of bitmap row, copy data from converted bitmap into new byte array
        var ptr = output.Scan0;
        for (int h = 0; h < bmp.Height; h++)
        {
          //preparing row with exact data
          Marshal.Copy(ptr, rowBytes, 0, rowBytes.Length);

          for (int i = 0; i < rowBytes.Length; i++)
            builder.AppendFormat("{0:X2}", (byte)~rowBytes[i]);

          // Advances the pointer by Stride through 64-bit arithmetic to reach the next row.
          ptr = new IntPtr(ptr.ToInt64() + output.Stride);
        }

        return string.Format("^GFA,{0},{1},{2},", rowBytes.Length * bmp.Height, rowBytes.Length * bmp.Height, rowBytes.Length) + builder.ToString();
      }
      finally
      {
        if (bmp != null)
        {
          if (output != null)
            bmp.UnlockBits(output);
          bmp.Dispose();
        }
      }

    }
  }
}
