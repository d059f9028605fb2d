namespace DirectShowNETCF
{
   /// <summary>
   /// Written from its callers (123's DS5Camera, 132's IxvenorV5Camera): the still pins deliver RGB565 frames, which
   /// the drivers widen to the 24-bit bitmap's pixels.
   /// </summary>
   public static class ColorSpaceConverter
   {
      /// <summary>
      /// Each 16-bit little-endian pixel (5 bits red, 6 green, 5 blue) becomes three bytes, blue, green, red, each
      /// channel scaled to 8 bits; the rows keep their order.
      /// </summary>
      public static byte[] ConvertFromRGB565(byte[] buffer, int nWidth, int nHeight)
      {
         byte[] result = new byte[nWidth * nHeight * 3];
         for (int i = 0; i < nWidth * nHeight; i++)
         {
            int pixel = buffer[2 * i] | (buffer[2 * i + 1] << 8);
            int r = (pixel >> 11) & 0x1F, g = (pixel >> 5) & 0x3F, b = pixel & 0x1F;
            result[3 * i] = (byte)((b << 3) | (b >> 2));
            result[3 * i + 1] = (byte)((g << 2) | (g >> 4));
            result[3 * i + 2] = (byte)((r << 3) | (r >> 2));
         }
         return result;
      }
   }
}
