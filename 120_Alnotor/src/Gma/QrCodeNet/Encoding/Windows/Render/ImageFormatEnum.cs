/*
 * Names the image file formats offered for QR rendering.
 */
namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    public enum ImageFormatEnum
    {
        JPEG,
        BMP,
        PNG,
        WDP,
        GIF,
        TIFF
    }
}
