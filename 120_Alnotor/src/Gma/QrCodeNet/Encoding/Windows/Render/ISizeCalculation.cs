/*
 * Maps a QR matrix width in modules to a DrawingSize.
 */
namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public interface ISizeCalculation
    {
        DrawingSize GetSize(int matrixWidth);
    }
}
