/*
 * Cell states for the QR matrix, with None as zero.
 */
namespace Gma.QrCodeNet.Encoding
{
    public enum MatrixStatus
    {
        None = 0,
        NoMask,
        Data
    }
}
