using System.Collections.Generic;
using System.Drawing.Printing;
using Alnotor.GlyphDesigner.LabelDesign;
using Special.CommonClasses.TransactionServices;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Undoable insertion of a section at its place among the sections, with its elements (the undo of a section's
    /// removal): the page grows by the section's height, the later sections move down, the section is placed under
    /// the one before it and its elements are placed back. Written from its callers.
    /// </summary>
    public class AddRepetitivePartCommand : TransactionCommand
    {
        private readonly RepetitivePartGlyph repetitivePartGlyph;
        private readonly int height;
        private readonly int posInSections;
        private readonly List<PlaceComponentCommand> childCommands;

        public AddRepetitivePartCommand(GlyphDesignerPage designPage, RepetitivePartGlyph repetitivePartGlyph, int height,
            int posInSections, List<PlaceComponentCommand> childCommands)
            : base(designPage)
        {
            this.repetitivePartGlyph = repetitivePartGlyph;
            this.height = height;
            this.posInSections = posInSections;
            this.childCommands = childCommands;
        }

        public override void Execute()
        {
            var pageSize = designPage.PrintingPage.PageSize;
            designPage.PrintingPage.PageSettings.PaperSize = new PaperSize("", pageSize.Width, pageSize.Height + height);

            var sections = designPage.RepetitivePartGlyphs;
            for (var i = posInSections; i < sections.Count; i++)
            {
                sections[i].SetNewLocationHeigh(height);
            }

            designPage.ResizeToPrinterPageSettings();
            var top = posInSections == 0 ? 0 : sections[posInSections - 1].Parent.Top + sections[posInSections - 1].Height;
            designPage.Place(repetitivePartGlyph, 0, top);
            sections.Insert(posInSections, repetitivePartGlyph);
            foreach (var command in childCommands)
            {
                command.Execute();
            }

            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new RemoveRepetitivePartCommand(designPage, repetitivePartGlyph, posInSections, childCommands);
        }
    }
}
