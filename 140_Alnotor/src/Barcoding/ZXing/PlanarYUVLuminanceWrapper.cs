using Android.Graphics;
using Com.Alnotor.Zxing;

namespace Alnotor.Barcoding.ZXing
{
  /// <summary>
  /// Обёртка буфера с Y компонентой для расширенной обработки
  /// </summary>
  public class PlanarYUVLuminanceWrapper
  {
    /// <summary>
    /// исходник
    /// </summary>
    readonly YuvImage yuvImage;

    /// <summary>
    /// Доступные варианты поворотов 
    /// </summary>
    public enum Rotation
    {
      /// <summary>
      /// Each value is the number of 90° counterclockwise turns applied.
      /// </summary>
      NoRotaion = 0,
      Counter90 = 1,
      Clock180 = 2,
      Clock90 = 3
    }

    /// <summary>
    /// конструктор
    /// </summary>
    /// <param name="yuvImage"></param>
    public PlanarYUVLuminanceWrapper(YuvImage yuvImage)
    {
      this.yuvImage = yuvImage;
    }

    /// <summary>
    /// Получить Y буфер указанного поворота
    /// </summary>
    /// <param name="rotation"></param>
    /// <returns></returns>
    public PlanarYUVLuminanceSource GetLuminanceSource(Rotation rotation, PlanarYUVLuminanceSource source = null)
    {
      // When a source is given, its luminance matrix and size are used, so the turns add to an
      // earlier result.
      var yuvData = source == null ? yuvImage.GetYuvData() : source.GetMatrix();
      var yuvDataWidth = source == null ? yuvImage.Width : source.Width;
      var yuvDataHeight = source == null ? yuvImage.Height : source.Height; 
      switch (rotation)
      {
        case Rotation.Counter90:
          return new PlanarYUVLuminanceSource(
            Rotate(yuvData, yuvDataWidth, yuvDataHeight), // parse to luminance bitmap
            yuvDataHeight, // new width is old height
            yuvDataWidth, // new height is old width
            0,
            0,
            yuvDataHeight,
            yuvDataWidth,
            false);
        // Two counterclockwise turns; the second call takes the swapped size from the first.
        case Rotation.Clock180:
          return new PlanarYUVLuminanceSource(
            Rotate(Rotate(yuvData, yuvDataWidth, yuvDataHeight), yuvDataHeight, yuvDataWidth),
            yuvDataWidth,
            yuvDataHeight,
            0,
            0,
            yuvDataWidth,
            yuvDataHeight,
            false);
        case Rotation.Clock90: // rotate clock 90
          return new PlanarYUVLuminanceSource(
            Rotate(Rotate(Rotate(yuvData, yuvDataWidth, yuvDataHeight), yuvDataHeight, yuvDataWidth), yuvDataWidth, yuvDataHeight),
            yuvDataHeight,
            yuvDataWidth,
            0,
            0,
            yuvDataHeight,
            yuvDataWidth,
            false);
        // Passes the buffer whole, unlike the rotated cases, which keep only the first
        // width*height bytes.
        default:
          return new PlanarYUVLuminanceSource(yuvData, yuvDataWidth, yuvDataHeight, 0, 0, yuvDataWidth, yuvDataHeight, false);
      }
    }

    /// <summary>
    /// Повернуть данные
    /// </summary>
    /// <param name="data"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    private byte[] Rotate(byte[] data, int width, int height)
    {
      // Reads only the first width*height bytes (the Y plane), so any chroma that follows is
      // dropped. The result is height wide and width tall.
      byte[] dest = new byte[width * height];
      for (var y = 0; y < height; y++)
        for (var x = 0; x < width; x++)
        {
          int xe = width - x - 1;
          int ye = y;
          // Pixel (x,y) lands in row width-x-1, column y, which is a 90° counterclockwise turn.
          // With width 4 and height 2, index 3 (x=3, y=0) goes to 0, and index 4 (x=0, y=1) goes
          // to 7.
          dest[xe * height + ye] = data[y * width + x];
        }
      return dest;
    }

    /// <summary>
    /// Поворот из буфера
    /// </summary>
    /// <param name="yuvImage"></param>
    /// <returns></returns>
    private byte[] Rotate(YuvImage yuvImage)
    {
      return Rotate(yuvImage.GetYuvData(), yuvImage.Width, yuvImage.Height);
    }

  }
}
