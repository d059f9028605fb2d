/*
 * Undoable command that deletes a section band together with the glyphs inside it. At construction
 * it records what undo needs: the band's index among the page's sections, its height, and a
 * PlaceComponentCommand for each child carrying its host location and data binding. GetAntipode
 * hands these to an AddRepetitivePartCommand. Execute removes the children and their bindings,
 * shortens the printed page by the band's height and moves later bands up by that height. Only
 * then does it take the band off the page and out of the section list.
 */
using System.Collections.Generic;
using System.Drawing.Printing;
using Alnotor.GlyphDesigner.LabelDesign;
using Special.CommonClasses.TransactionServices;
using Special.Design;
using Special.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    public class RemoveRepetitivePartCommand : TransactionCommand
    {
        private readonly RepetitivePartGlyph repetitivePartGlyph;
        private readonly List<PlaceComponentCommand> childCommands;
        private readonly int height;

        /// <summary>
        /// A child without a parent host is skipped, so it gets no restore command.
        /// </summary>
        private void AddChild(Glyph component)
        {
            var parent = component?.Parent;
            if (parent == null)
            {
                return;
            }

            // The host panel's location is recorded, because a glyph's position is that of its
            // host.
            var locationFromParent = parent.Location;
            var componentName = designPage.NamingService.GetName(component);
            DataBinding binding = null;
            if (designPage.BindingTable.Contains(componentName))
            {
                binding = designPage.BindingTable[componentName];
            }

            var rem = new PlaceComponentCommand(designPage, locationFromParent, component, binding);
            childCommands.Add(rem);
        }

        public RemoveRepetitivePartCommand(GlyphDesignerPage designPage, RepetitivePartGlyph repetitivePartGlyph)
            : base(designPage)
        {
            this.repetitivePartGlyph = repetitivePartGlyph;

            // IndexOf gives -1 when the band is not in the list, and Execute then shifts every
            // section.
            posInSections = designPage.RepetitivePartGlyphs.IndexOf(repetitivePartGlyph);
            height = repetitivePartGlyph.Size.Height;
            childCommands = new List<PlaceComponentCommand>();
            foreach (var glyph in repetitivePartGlyph.Childs)
            {
                AddChild(glyph);
            }
        }


        private readonly int posInSections = -1;

        /// <summary>
        /// Builds the command from prepared index and child commands instead of reading them from
        /// the band's current children.
        /// </summary>
        public RemoveRepetitivePartCommand(GlyphDesignerPage designPage, RepetitivePartGlyph repetitivePartGlyph
            , int posInSections, List<PlaceComponentCommand> childs)
            : base(designPage)
        {
            this.repetitivePartGlyph = repetitivePartGlyph;
            childCommands = childs;
            this.posInSections = posInSections;
            height = repetitivePartGlyph.Size.Height;
        }

        public void RemoveGlyph(Glyph component)
        {
            // A component with no registered visual designer is left untouched, binding included.
            IVisualDesigner designer = designPage.ComponentService.Visuals[component];
            if (designer == null)
            {
                return;
            }

            var viz = designer.Visual;
            designPage.Remove(component);

            // The binding is found by the component's name and removed together with the glyph.
            var componentName = designPage.NamingService.GetName(component);
            if (designPage.BindingTable.Contains(componentName))
            {
                var binding = designPage.BindingTable[componentName];
                designPage.BindingTable.Remove(binding);
            }
        }

        public override void Execute()
        {
            foreach (var glyph in repetitivePartGlyph.Childs)
            {
                RemoveGlyph(glyph);
            }

            var pageSize = designPage.PrintingPage.PageSize;
            var heightOfGlyph = repetitivePartGlyph.Size.Height;
            // Example: a page 800 units high with a band 120 high becomes 680 high, keeping its
            // width.
            designPage.PrintingPage.PageSettings.PaperSize = new PaperSize("", pageSize.Width
                , pageSize.Height - heightOfGlyph);

            // Only sections after the removed one move, each raised by the band's height, going
            // from the last one down.
            for (var i = designPage.RepetitivePartGlyphs.Count - 1; i > posInSections; i--)
            {
                var glyph = designPage.RepetitivePartGlyphs[i];
                glyph.SetNewLocationHeigh(-heightOfGlyph);
            }

            // The designer is resized to the shortened page before the band itself is removed.
            designPage.ResizeToPrinterPageSettings();
            designPage.Remove(repetitivePartGlyph);
            designPage.RepetitivePartGlyphs.Remove(repetitivePartGlyph);

            base.Execute();
        }


        public override ITransaction GetAntipode()
        {
            // Undo uses the height captured at construction, not the value read in Execute.
            return new AddRepetitivePartCommand(designPage, repetitivePartGlyph, height, posInSections, childCommands);
        }
    }
}
