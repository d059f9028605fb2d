/*
 * Sets PDF417Columns on a ZintBarcodeGlyph and ignores the property name; the component must be
 * that glyph and the value a boxed int.
 */
using System.Drawing.Design;
using System.Drawing.Text;

using Special.Design;

namespace Alnotor.GlyphDesigner.LabelDesign
{
    public class PDF417ColumnsPropertySetter : IPropertySetter
    {
        public PDF417ColumnsPropertySetter() { }

        public void SetProperty(object component, string propertyName, object newValue)
        {
            ZintBarcodeGlyph code = component as ZintBarcodeGlyph;

            int size = (int)newValue;
            code.PDF417Columns = size;

        }
    }
}
