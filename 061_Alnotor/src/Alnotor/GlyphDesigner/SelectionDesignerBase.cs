/*
 * Base for designers that link a component to its visual glyph and to a separate selection glyph
 * on a glyph design page. Subclasses build the selection glyph in CreateSelectionGlyph;
 * InitializeVisuals must run before SelectionGlyph is used, since it creates that glyph and wires
 * its mouse-down to selection. Clicking the selection glyph selects the component, replacing the
 * current selection unless Ctrl is held in multiple-selection mode.
 */
using System;
using System.Windows.Forms;
using Special.Design;
using Special.Drawing;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
	public abstract class SelectionDesignerBase : DesignerBase
	{
		private Glyph visual;
		private Glyph selectionGlyph;
		
		public SelectionDesignerBase (object component, Glyph visual, DesignPage designPage) : base(component, designPage)
		{
			if(visual == null)
			{
				throw new ArgumentNullException("visual");
			}
			this.visual = visual;
		}
		
		public Glyph Visual 
		{
			get 
			{
				return visual;
			}
		}
		
		public Glyph SelectionGlyph
		{
			get
			{
				return selectionGlyph;
			}
		}
		
		/// <summary>
		/// Returns null when the page passed to the constructor is not a GlyphDesignerPage.
		/// </summary>
		public new GlyphDesignerPage DesignPage
		{
			get
			{
				return base.DesignPage as GlyphDesignerPage;
			}
		}

		public abstract Glyph CreateSelectionGlyph();
		
		protected virtual void InitializeVisuals() 
		{
			selectionGlyph = CreateSelectionGlyph();
			selectionGlyph.MouseDown += new System.Windows.Forms.MouseEventHandler(selectionGlyph_MouseDown);
			selectionGlyph.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(selectionGlyph_BoundsChanged);
			visual.ParentChanged += new EventHandler(visual_ParentChanged);
			visual.BoundsChanged += new Special.Gui.BoundsChangedEventHandler(visual_BoundsChanged);
		}
		private void selectionGlyph_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			OnMouseSelect();
		}
		
		private void selectionGlyph_BoundsChanged(object sender, Special.Gui.BoundsChangedEventArgs e)
		{
		}
		private void visual_ParentChanged(object sender, EventArgs e)
		{
		}		
		private void visual_BoundsChanged(object sender, Special.Gui.BoundsChangedEventArgs e)
		{
		}
		
		protected virtual void OnMouseSelect()
		{
			// Clicking a component that is already selected leaves the selection unchanged.
			if(!ComponentSelected)
			{
				bool isCtrlPressed = (Control.ModifierKeys & Keys.Control) == Keys.Control;

				// In multiple-selection mode, Ctrl adds the component to the existing selection;
				// without Ctrl the previous selection is dropped first.
				if (DesignPage.SelectionMode == Special.Design.SelectionMode.Multiple && !isCtrlPressed)
					DesignPage.SelectionService.DropSelection();

				DesignPage.SelectionService.Select(Component);
			}
		}
	}
}
