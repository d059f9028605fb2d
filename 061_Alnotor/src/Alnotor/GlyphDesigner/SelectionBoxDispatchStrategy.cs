/*
 * Routes mouse input for a selection box through the standard dispatcher, except wheel events,
 * which go to the design page's glyph panel so scrolling still works over a selection.
 */
using System.Windows.Forms;
using Special.Gui;
using Special.CommonClasses;
namespace Alnotor.GlyphDesigner
{
	public class SelectionBoxDispatchStrategy : StandardDispatcher
	{
		
		private SelectionBox selectionBox;
		
		public SelectionBoxDispatchStrategy(SelectionBox selectionBox) : base(selectionBox)
		{
			this.selectionBox = selectionBox;
		}
		
		
		protected override bool DispatchMouseWheel(MouseEventArgs e)
		{
			selectionBox.DesignPage.DesignPanel.GlyphPanel.HandleMouseWheel(e);
			return false;
		}
		
	}
}
