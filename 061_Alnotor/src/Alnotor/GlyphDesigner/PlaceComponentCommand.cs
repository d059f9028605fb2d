using System.Drawing;
using Special.CommonClasses.TransactionServices;

namespace Alnotor.GlyphDesigner
{
    /// <summary>
    /// Undoable placing of a component at a location, with its data binding if it has one (the undo of a removal).
    /// Written from its callers.
    /// </summary>
    public class PlaceComponentCommand : TransactionCommand
    {
        private readonly Point location;
        private readonly object component;
        private readonly DataBinding dataBinding;

        public PlaceComponentCommand(GlyphDesignerPage designPage, Point location, object component, DataBinding dataBinding)
            : base(designPage)
        {
            this.location = location;
            this.component = component;
            this.dataBinding = dataBinding;
        }

        public override void Execute()
        {
            designPage.Place(component, location.X, location.Y);
            if (dataBinding != null)
            {
                designPage.BindingTable.Add(dataBinding.ObjectId, dataBinding);
            }

            base.Execute();
        }

        public override ITransaction GetAntipode()
        {
            return new RemoveComponentCommand(designPage, component, dataBinding);
        }
    }
}
