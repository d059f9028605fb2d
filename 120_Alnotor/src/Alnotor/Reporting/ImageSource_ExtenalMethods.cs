/*
 * Produces grayscale copies of bitmaps, which ToolboxButton uses for the icons of disabled
 * buttons. Results are cached per source object in a static dictionary that is never cleared, so a
 * second call with the same instance returns the same image.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;


namespace Alnotor.Reporting
{
  public static class ImageSource_ExtenalMethods
  {
    static Dictionary<BitmapSource, BitmapSource> grayscaleLookup = new Dictionary<BitmapSource, BitmapSource>();

    public static BitmapSource ToGrayscale(this BitmapSource imageSource)
    {
      if (imageSource == null)
        return null;

      BitmapSource grayscaleImage;
      if (grayscaleLookup.TryGetValue(imageSource, out grayscaleImage))
        return grayscaleImage;

      grayscaleImage = CreateGrayscaleImage(imageSource);
      grayscaleLookup[imageSource] = grayscaleImage;
      return grayscaleImage;
    }

    /// <summary>
    /// Renders the image at its size in device-independent units at 96 DPI, so the pixel size is
    /// that size truncated; a 20.7 by 16 image becomes 20 by 16 pixels.
    /// </summary>
    private static BitmapSource CreateGrayscaleImage(ImageSource imageSource)
    {
      // Because we have deal with regular WPF BitmapSource things like BitmapFrame, 
      // which isn't an UIElement, we can't use BitmapEffect. 
      DrawingVisual drawingVisual = new DrawingVisual();
      DrawingContext drawingContext = drawingVisual.RenderOpen();
      drawingContext.DrawImage(imageSource, new Rect(0, 0, imageSource.Width, imageSource.Height));
      drawingContext.Close();

      RenderTargetBitmap bmp = new RenderTargetBitmap(
          (int)imageSource.Width, (int)imageSource.Height,
          96, 96, // WPF's DPI is 96 
          PixelFormats.Pbgra32);
      bmp.Render(drawingVisual);

      // Convert to Grayscale 
      byte[] pixels = new byte[bmp.PixelHeight * bmp.PixelWidth * 4];
      byte[] trans = new byte[pixels.Length];

      bmp.CopyPixels(pixels, bmp.PixelWidth * 4, 0);

      // i walks the alpha byte of each four-byte BGRA pixel, so i-3, i-2 and i-1 are blue, green
      // and red. Each colour byte becomes the plain average of the three, so 30, 60 and 90 all
      // become 60, and alpha is copied unchanged.
      for (int i = 3; i < pixels.Length; i += 4)
      {
        int luma = pixels[i - 3] + pixels[i - 2] + pixels[i - 1];
        if (luma != 0)
          luma /= 3;

        trans[i] = pixels[i];

        trans[i - 3] = (byte)luma;
        trans[i - 2] = (byte)luma;
        trans[i - 1] = (byte)luma;
      }

      return BitmapSource.Create(
          bmp.PixelWidth, bmp.PixelHeight,
          96, 96, // WPF's DPI is 96 
          PixelFormats.Bgra32,
          null,
          trans,
          bmp.PixelWidth * 4);
    }
  }
}
