using Special.CommonClasses.TransactionServices;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Undoable move of a visual to a location on the page; the undo moves it back to where it was when the command
    /// was made. Written from its callers.
    /// </summary>
    public class MoveCommand : TransactionCommand
    {
        private readonly Glyph visual;
        private readonly Special.Drawing.Point location;
        private readonly Special.Drawing.Point oldLocation;

        public MoveCommand(GlyphDesignerPage designPage, Glyph visual, Special.Drawing.Point location)
            : base(designPage)
        {
            this.visual = visual;
            this.location = location;
            oldLocation = visual.Location;
        }

        public override void Execute()
        {
            visual.Location = location;
            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new MoveCommand(designPage, visual, oldLocation);
        }
    }
}
