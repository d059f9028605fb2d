/*
 * Declares the settings an SGTIN encoding scheme is built from, and the interface through which a
 * Windows Forms control edits an EncodingScheme.
 */
using System.Windows.Forms;

namespace MelleVia.Printing.EncodingSchemes
{
    public enum EncodePaddingType
    {
        None = 0,
        Left = 1,
        Right = 2
    }

    public enum SGTINEncodingSchemeMode
    {
        /// <summary>
        /// Zero, so a mode field left at its default reads as Automatic.
        /// </summary>
        Automatic = 0,

        Simple = 1,
        EAN128 = 2
    }

    public enum SGTINEncodingSerialType
    {
        Empty = 0,

        FromTID = 1,
        FromBarcode = 2,
        FromEAN128_AI21 = 3
    }

    public enum SGTINEncodingBarcodeType
    {
        Barcode = 0,
        WareCode = 1
    }
    
    public interface IEncodingSchemeEditor
    {
        Control GetControl();

        void Init(EncodingScheme scheme);
        void Apply();
        void UpdateControlValues();
        EncodingScheme GetScheme();
    }
}
