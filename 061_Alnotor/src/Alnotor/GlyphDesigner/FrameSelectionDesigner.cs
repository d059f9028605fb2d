/*
 * Glyph selection designer that differs from its base only in the box it creates: a
 * FrameSelectionBox instead of a SelectionBox, given the visual as a TransformationHostPanel.
 */
using Special.Design;
using Special.Gui;
using Special.Drawing;

namespace Alnotor.GlyphDesigner
{
    public class FrameSelectionDesigner : GlyphSelectionDesigner
    {
        public FrameSelectionDesigner(object component, Special.Gui.Glyph componentGlyph, Special.Gui.Glyph visual,
            DesignPage designPage)
            : base(component, componentGlyph, visual, designPage)
        { }

        protected override SelectionBox CreateSelectionBox()
        {
            return new FrameSelectionBox(SelectedGlyph, (Visual as TransformationHostPanel), this.DesignPage);
        }
    }
}
