/*
 * Model designer for a glyph component that adds nothing to ModelDesignerBase beyond passing its
 * arguments through.
 */
using Special.Design;

namespace Alnotor.GlyphDesigner
{
    public class GlyphModelDesigner : ModelDesignerBase
    {
        public GlyphModelDesigner(object component, DesignPage designPage)
            : base(component, designPage)
        {
        }
    }
}
