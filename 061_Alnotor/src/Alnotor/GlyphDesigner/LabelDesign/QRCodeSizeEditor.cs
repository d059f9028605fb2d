using System.Collections.Generic;
using System.Linq;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    /// <summary>
    /// The QR code sizes that QRCodeSizeConverter shows: version v (1 to 40, 0 being "auto") sits at index v-1 and
    /// has 17+4v modules a side. Written from that caller.
    /// </summary>
    internal class QRCodeSizeEditor
    {
        public static List<string> qrSizes = Enumerable.Range(1, 40).Select(v => (17 + 4 * v) + "x" + (17 + 4 * v)).ToList();
    }
}
