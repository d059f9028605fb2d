using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner
{
	/// <summary>
	/// A label page of the label designer: a design page whose surface is the design panel (rulers and the glyph
	/// panel that shows the page), with its printing page, data bindings, verbs, modified mark and the property grid
	/// the designer window keeps in step with it. Written from its callers.
	/// </summary>
	public class GlyphDesignerPage : DesignPage
	{
		private readonly DataBindingTable bindingTable = new DataBindingTable();
		private readonly PrintingPage printingPage = new PrintingPage();
		private readonly List<DesignVerb> verbs = new List<DesignVerb>();
		private readonly DesignPanel designPanel;
		private readonly List<LabelDesign.RepetitivePartGlyph> repetitivePartGlyphs = new List<LabelDesign.RepetitivePartGlyph>();

		public GlyphDesignerPage(GlyphDesignerApp designApp)
			: base(designApp)
		{
			DesignTime = true;
			GridSize = new Size(10, 10);
			designPanel = new DesignPanel(this);
		}

		public override Glyph DesignSurface
		{
			get { return designPanel; }
		}

		public DesignPanel DesignPanel
		{
			get { return designPanel; }
		}

		public PrintingPage PrintingPage
		{
			get { return printingPage; }
		}

		public DataBindingTable BindingTable
		{
			get { return bindingTable; }
		}

		public PropertyGridSync PropertyGridSync { get; set; }

		public bool Modified { get; set; }

		/// <summary>
		/// The name the page's print job gets.
		/// </summary>
		public string DocumentName { get; set; }

		/// <summary>
		/// Binds a printed label's values to the page's components: each field's value goes to the bindings of its
		/// name (and its sub-paths), each setting it on the component its ObjectId names.
		/// </summary>
		public void BindData(string[] dataFieldNames, object[] data)
		{
			for (int i = 0; i < dataFieldNames.Length; i++)
				foreach (DataBinding binding in bindingTable.GetDataBindingByName(dataFieldNames[i]))
					binding.BindData(NamingService.GetComponent(binding.ObjectId), data[i]);
		}

		/// <summary>
		/// The page template's version, saved with it (as the text label's: 0, sizes in the label's dpi units).
		/// </summary>
		public int Version { get; set; }

		/// <summary>
		/// False while the page is printed: no grid, borders or selection marks.
		/// </summary>
		public bool DesignTime { get; set; }

		/// <summary>
		/// The grid's pitch in page units.
		/// </summary>
		public Size GridSize { get; set; }

		/// <summary>
		/// The actions the page's context menu offers.
		/// </summary>
		public List<DesignVerb> Verbs
		{
			get { return verbs; }
		}

		public void EnebaleVerbs(params string[] names)
		{
			SetVerbsActive(names, true);
		}

		public void DisableVerbs(params string[] names)
		{
			SetVerbsActive(names, false);
		}

		private void SetVerbsActive(string[] names, bool active)
		{
			foreach (DesignVerb verb in verbs)
				if (System.Array.IndexOf(names, verb.Name) >= 0)
					verb.SetActive(active);
		}

		/// <summary>
		/// Shows the selection's changed values in the property grid.
		/// </summary>
		public void RefreshProperties()
		{
			if (PropertyGridSync != null)
				PropertyGridSync.RefreshProperties();
		}

		/// <summary>
		/// The label's fixed and repetitive sections, top to bottom.
		/// </summary>
		public List<LabelDesign.RepetitivePartGlyph> RepetitivePartGlyphs
		{
			get { return repetitivePartGlyphs; }
		}

		/// <summary>
		/// Moves a section from one place among the sections to another; the sections between it and its new place
		/// are stacked again from the upper one's top, each with its elements.
		/// </summary>
		public void MoveRepetitivePart(LabelDesign.RepetitivePartGlyph glyph, int newIndex, int oldIndex)
		{
			int first = Math.Min(newIndex, oldIndex);
			int last = Math.Max(newIndex, oldIndex);
			int top = repetitivePartGlyphs[first].Parent.Top;
			repetitivePartGlyphs.RemoveAt(oldIndex);
			repetitivePartGlyphs.Insert(newIndex, glyph);
			for (int i = first; i <= last; i++)
			{
				LabelDesign.RepetitivePartGlyph section = repetitivePartGlyphs[i];
				section.SetNewLocationHeigh(top - section.Parent.Top);
				top += section.Height;
			}
			Modified = true;
		}

		/// <summary>
		/// Where the page's corner is shown in the glyph panel, and at what scale.
		/// </summary>
		public Point PageOrigin
		{
			get { return designPanel.GlyphPanel.PageOrigin; }
			set { designPanel.GlyphPanel.PageOrigin = value; }
		}

		public float PageScale
		{
			get { return designPanel.GlyphPanel.PageScale; }
			set { designPanel.GlyphPanel.PageScale = value; }
		}

		/// <summary>
		/// A point or rectangle of the selection layer (as the glyph panel shows the page) on the page, and back.
		/// </summary>
		public Point PointSelectionPanelToShapePanel(Point point)
		{
			return designPanel.GlyphPanel.TransformationPanel.FromVisibleRect(new Rectangle(point, Size.Empty)).Location;
		}

		public Point PointShapePanelToSelectionPanel(Point point)
		{
			return designPanel.GlyphPanel.TransformationPanel.ToVisibleRect(new Rectangle(point, Size.Empty)).Location;
		}

		public Rectangle RectSelectionPanelToShapePanel(Rectangle rect)
		{
			return designPanel.GlyphPanel.TransformationPanel.FromVisibleRect(rect);
		}

		public event ShowContextMenuHandler ShowContextMenu;

		internal void ShowContextMenuInternal(Point point)
		{
			if (ShowContextMenu != null)
				ShowContextMenu(this, point, verbs.ToArray());
		}

		/// <summary>
		/// Gives the page the size of a label.
		/// </summary>
		public void SetSize(Size size)
		{
			designPanel.GlyphPanel.TransformationPanel.PageWidth = size.Width;
			designPanel.GlyphPanel.TransformationPanel.PageHeight = size.Height;
			Modified = true;
		}

		/// <summary>
		/// Gives the page the size of its printing page's paper.
		/// </summary>
		public void ResizeToPrinterPageSettings()
		{
			SetSize(printingPage.PageSize);
		}

		/// <summary>
		/// Moves and sizes every element in the ratio of the new paper to the page's.
		/// </summary>
		public void ResizeProportionally(PaperSize paperSize)
		{
			Size pageSize = printingPage.PageSize;
			if (pageSize.Width == 0 || pageSize.Height == 0)
				return;
			float kx = (float)paperSize.Width / pageSize.Width;
			float ky = (float)paperSize.Height / pageSize.Height;
			foreach (object component in ComponentService.Components)
			{
				IVisualDesigner visualDesigner = ComponentService.Visuals[component];
				if (visualDesigner == null)
					continue;
				Rectangle bounds = visualDesigner.Visual.Bounds;
				visualDesigner.Visual.Bounds = new Rectangle((int)(bounds.X * kx), (int)(bounds.Y * ky),
					(int)(bounds.Width * kx), (int)(bounds.Height * ky));
			}
		}

		public void FitPage()
		{
			Fit(true, true);
		}

		public void FitWidth()
		{
			Fit(true, false);
		}

		public void FitHeight()
		{
			Fit(false, true);
		}

		/// <summary>
		/// Scales the view so that the page's width and/or height fills the glyph panel, and centres the page.
		/// </summary>
		private void Fit(bool byWidth, bool byHeight)
		{
			GlyphPanel panel = designPanel.GlyphPanel;
			Size pageSize = printingPage.PageSize;
			if (pageSize.Width == 0 || pageSize.Height == 0)
				return;
			float scaleX = (float)panel.Width / pageSize.Width;
			float scaleY = (float)panel.Height / pageSize.Height;
			float scale = byWidth && byHeight ? Math.Min(scaleX, scaleY) : byWidth ? scaleX : scaleY;
			panel.PageScale = scale;
			panel.PageOrigin = new Point((int)(panel.Width - pageSize.Width * scale) / 2,
				(int)(panel.Height - pageSize.Height * scale) / 2);
		}

		/// <summary>
		/// Draws the label, its panels' glyphs, in the page's own units (hundredths of an inch, a printer's Display
		/// unit) on a printer's Graphics (written from its callers: the print documents, PrintBrick, PrintingService).
		/// </summary>
		public void RenderPage(Graphics graphics)
		{
			var surface = new Special.Drawing.Surface(graphics);
			foreach (Glyph panel in designPanel.GlyphPanel.TransformationPanel.Children)
			{
				graphics.TranslateTransform(panel.Left, panel.Top);
				panel.Render(surface);
				graphics.TranslateTransform(-panel.Left, -panel.Top);
			}
		}

		/// <summary>
		/// Draws the label inside the bounds, from their corner.
		/// </summary>
		public void RenderPage(Graphics graphics, System.Drawing.Rectangle bounds)
		{
			var state = graphics.Save();
			graphics.SetClip(bounds);
			graphics.TranslateTransform(bounds.X, bounds.Y);
			RenderPage(graphics);
			graphics.Restore(state);
		}
	}
}
