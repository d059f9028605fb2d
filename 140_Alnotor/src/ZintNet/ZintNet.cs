/*
 * Option enums for barcode rendering: text alignment and position, symbol-specific modes, check
 * digit schemes, GS1 separators, bearer styles and QR error correction levels. Only MaxicodeMode
 * sets explicit values; the rest count up from zero.
 */
namespace ZintNet
{
    public enum TextAlignment
    {
        Center,
        Left,
        Right,
        Stretched
    }

    public enum TextPosition
    {
        UnderBarcode,
        AboveBarcode
    }

    /// <summary>
    /// Each member equals its mode number, 2 through 6, so casting Mode4 to int gives 4; zero names
    /// no member.
    /// </summary>
    public enum MaxicodeMode
    {
        Mode2 = 2,
        Mode3 = 3,
        Mode4 = 4,
        Mode5 = 5,
        Mode6 = 6,
    }

    public enum CompositeMode
    {
        CCA,
        CCB,
        CCC
    }

    public enum EncodingMode
    {
        Standard,
        GS1,
        HIBC
    }

    public enum I2of5CheckDigitType
    {
        USS,
        OPCC
    }

    public enum GS1Separator
    {
        FNC1,
        GS
    }

    public enum ITF14BearerStyle
    {
        None,
        Horizonal,
        Rectangle,
    }

    public enum MSICheckDigitType
    {
        None,
        Mod10,
        Mod10Mod10,
        Mod11,
        Mod11Mod10,
    }

    public enum AusPostEncoding
    {
        Numeric,
        Character
    }

    public enum QRCodeEccLevel
    {
        Low,
        Medium,
        Quartile,
        High
    }
}
