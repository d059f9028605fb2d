/*
 * Names the eight QR mask patterns, numbered zero through seven.
 */
namespace Gma.QrCodeNet.Encoding.Masking
{
    public enum MaskPatternType
    {
        Type0,
        Type1,
        Type2,
        Type3,
        Type4,
        Type5,
        Type6,
        Type7,
    }
}
