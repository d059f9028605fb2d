// Stand-in for the PPX_Decoder library (in no part, no package serves it): the PCX 1-bit image codec that 041's Postek
// driver calls to redraw a label's PCX graphic (DefaultPostekPrinter.ConvertToDemo). Only the called members.
using System.Collections.Generic;
using System.Drawing;

namespace PPX_Decoder
{
    public static class PCX
    {
        /// <summary>Decodes a 1-bit RLE PCX file (128-byte header) into a bitmap: bit 1 white, 0 black.</summary>
        public static Bitmap Decode1BppPCX(byte[] pcx)
        {
            int width = (pcx[8] | pcx[9] << 8) - (pcx[4] | pcx[5] << 8) + 1;
            int height = (pcx[10] | pcx[11] << 8) - (pcx[6] | pcx[7] << 8) + 1;
            int bytesPerLine = pcx[66] | pcx[67] << 8;
            var data = new byte[bytesPerLine * height];
            for (int i = 128, n = 0; i < pcx.Length && n < data.Length; i++)
            {
                int count = 1;
                if (pcx[i] >= 0xC0) { count = pcx[i] & 0x3F; i++; }
                for (; count > 0 && n < data.Length && i < pcx.Length; count--) data[n++] = pcx[i];
            }
            var bmp = new Bitmap(width, height);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                    bmp.SetPixel(x, y, (data[y * bytesPerLine + x / 8] & (0x80 >> (x % 8))) != 0 ? Color.White : Color.Black);
            return bmp;
        }

        /// <summary>The bitmap's 1-bit rows (even bytes a row, as PCX keeps them): a light pixel is 1.</summary>
        public static byte[] EncodeBitmapTo1BPPixelData(Bitmap bmp)
        {
            int bytesPerLine = (bmp.Width + 15) / 16 * 2;
            var data = new byte[bytesPerLine * bmp.Height];
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() > 0.5f) data[y * bytesPerLine + x / 8] |= (byte)(0x80 >> (x % 8));
            return data;
        }
    }

    public static class RLE
    {
        /// <summary>PCX run-length coding of the pixel rows, each row on its own (runs of at most 63).</summary>
        public static byte[] EncodePicture(byte[] data, int length, int bytesPerLine)
        {
            var result = new List<byte>();
            for (int line = 0; line < length; line += bytesPerLine)
            {
                int end = System.Math.Min(line + bytesPerLine, length);
                for (int i = line; i < end;)
                {
                    int run = 1;
                    while (i + run < end && run < 63 && data[i + run] == data[i]) run++;
                    if (run > 1 || data[i] >= 0xC0) result.Add((byte)(0xC0 | run));
                    result.Add(data[i]);
                    i += run;
                }
            }
            return result.ToArray();
        }
    }
}
