/*
 * Each value is the four-bit QR mode indicator for that encoding.
 */
namespace Gma.QrCodeNet.Encoding.DataEncodation
{
    public enum Mode
    {
        Numeric = 0x0001,
        Alphanumeric = 0x0002,
        EightBitByte = 0x0004,
        Kanji = 0x0008,
    }
}
