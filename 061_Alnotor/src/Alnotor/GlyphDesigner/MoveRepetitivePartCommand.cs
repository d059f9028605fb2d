/*
 * Undoable command that moves a section band from one position to another through the design page.
 * Its inverse is the same command with the two indices swapped, so undoing moves the band back.
 */
using Alnotor.GlyphDesigner.LabelDesign;
using Special.CommonClasses.TransactionServices;

namespace Alnotor.GlyphDesigner
{
    public class MoveRepetitivePartCommand : TransactionCommand
    {
        private readonly RepetitivePartGlyph repetitivePartGlyph;
        private readonly int newIndex;
        private readonly int oldIndex;

        public MoveRepetitivePartCommand(GlyphDesignerPage designPage, RepetitivePartGlyph repetitivePartGlyph
            , int newIndex, int oldIndex)
            : base(designPage)
        {
            this.repetitivePartGlyph = repetitivePartGlyph;
            this.newIndex = newIndex;
            this.oldIndex = oldIndex;
        }

        public override void Execute()
        {
            // The page performs the move before the base transaction step runs.
            designPage.MoveRepetitivePart(repetitivePartGlyph, newIndex, oldIndex);
            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new MoveRepetitivePartCommand(designPage, repetitivePartGlyph, oldIndex, newIndex);
        }
    }
}
