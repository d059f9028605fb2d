/*
 * Barcode type codes with explicit values listed out of numeric order; unknown is 0 and so the
 * default, all is -1, and no member has the value 1 or 19.
 */
namespace SytaTo
{
    public enum BarcodeTypes
    {
        upca = 10,
        all = -1,
        unknown = 0,
        code39 = 4,
        code128 = 6,
        interleaved2of5 = 9,
        code93 = 5,
        upce = 11,
        ean8 = 3,
        ean13 = 2,
        pdf417 = 8,
        qr = 7,
        datamatrix = 12,
        maxicode = 13,
        msi = 14,
        gs128 = 15,
        gs1Expanded = 16,
        gs1Limited = 17,
        gs1Stacked = 18,
        micropdf417 = 20,
        azcode = 21,
        ean13_2of5 = 22
    }
}
