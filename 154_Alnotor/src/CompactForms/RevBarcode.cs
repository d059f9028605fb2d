/*
 * Wraps one barcode value, typed as object, in a public field.
 */
using Alnotor.Compact.Common;

namespace Alnotor.CompactForms
{
    internal class RevBarcode
    {
        public object barcode;
    }
}
