using System.Collections.Generic;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The DataMatrix sizes that DataMatrixSizeConverter shows: the index in DmSizes is the ZintNet.DataMatrixSize
    /// value, "auto" first, then the square sizes, then the rectangular ones (rows x columns). Written from that caller.
    /// </summary>
    internal class DataMatrixSizeEditor
    {
        public static List<string> DmSizes = new List<string>()
        {
            MultiLang.TR.Translate("BNgjLg-134", "auto"),
            "10x10", "12x12", "14x14", "16x16", "18x18", "20x20", "22x22", "24x24", "26x26", "32x32", "36x36",
            "40x40", "44x44", "48x48", "52x52", "64x64", "72x72", "80x80", "88x88", "96x96", "104x104", "120x120",
            "132x132", "144x144",
            "8x18", "8x32", "12x26", "12x36", "16x36", "16x48",
            "8x48", "8x64", "12x64", "16x64", "24x48", "24x64", "26x40", "26x48", "26x64"
        };
    }
}
