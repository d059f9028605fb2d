using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Alnotor.GlyphDesigner.LabelDesign;
using Alnotor.Warehouse;
using Special.Gui;

namespace Alnotor.GlyphDesigner.Editor
{
	/// <summary>
	/// The designer's label editor window (written from its callers, EnvLabels and the main window; the window of
	/// 061's visual label designer is in no part): the label's page (its template code read by DesignPageSerializer,
	/// or a new page) on a design surface, a tool bar whose buttons place the label's elements, Preview (061's print preview), and Save, which hands
	/// the page's template code to the label's node while the window stays open (the node saves it); Yes gives it
	/// back on closing.
	/// </summary>
	public class LabelEditorApp
	{
		static readonly List<Form> openForms = new List<Form>();

		/// <summary>
		/// The elements the tool bar places: the button's name, the glyph and its model designer (the visual designer
		/// moves and sizes it on the page), the barcode's symbology.
		/// </summary>
		static readonly object[][] elements = new object[][]
		{
			new object[] { "Text", typeof(DevXLabelGlyph), typeof(DevXGlyphModelDesigner), null },
			new object[] { "DataMatrix", typeof(ZintBarcodeGlyph), typeof(GlyphModelDesigner), ZintNet.Symbology.DataMatrix },
			new object[] { "Rectangle", typeof(RectangleGlyph), typeof(ShapeGlyphModelDesigner), null },
			new object[] { "Ellipse", typeof(EllipseGlyph), typeof(ShapeGlyphModelDesigner), null },
		};

		/// <summary>Closes the open label editors; false when one of them stays open.</summary>
		public static bool CloseOpenEditorLabelForms()
		{
			foreach (Form form in openForms.ToArray())
				form.Close();
			return openForms.Count == 0;
		}

		public DialogResult OpenDocument(StorageConnector connector, PrintersBook printers, LabelTemplate label, out string code, System.Action<string, HashSet<string>> setTemplateCode)
		{
			GlyphDesignerApp app = new GlyphDesignerApp();
			foreach (object[] element in elements)
				app.AddDesignerProviders((Type)element[1], (Type)element[2], typeof(GlyphVisualDesigner));
			DesignPageSerializer serializer = new DesignPageSerializer();
			GlyphDesignerPage page = String.IsNullOrEmpty(label.TemplateCode) ? new GlyphDesignerPage(app) : serializer.Deserialize(label.TemplateCode, app);
			page.DocumentName = label.Name;
			app.ActivePage = page;
			string saved = null;
			using (Form form = new Form())
			{
				GlyphHostControl surface = new GlyphHostControl { Name = "surface", Dock = DockStyle.Fill };
				surface.Glyph.Children.Add(page.DesignSurface);
				ToolStrip tools = new ToolStrip { Name = "tools", Dock = DockStyle.Top };
				foreach (object[] element in elements)
				{
					Type glyphType = (Type)element[1];
					object symbology = element[3];
					ToolStripButton place = new ToolStripButton(MultiLang.TR.Translate(element[0], (string)element[0])) { Name = (string)element[0] };
					place.Click += (s, e) =>
					{
						Glyph glyph = symbology != null ? new ZintBarcodeGlyph((ZintNet.Symbology)symbology) : (Glyph)Activator.CreateInstance(glyphType);
						glyph.Size = new System.Drawing.Size(100, 100);
						page.NamingService.CreateNewName(glyph);
						page.Place(glyph, 10, 10);
						page.SelectionService.Select(glyph);
						page.Modified = true;
						surface.Invalidate();
					};
					tools.Items.Add(place);
				}
				ToolStripButton save = new ToolStripButton(MultiLang.TR.Translate("BLIKaw-1399", "Save")) { Name = "save" };
				save.Click += (s, e) =>
				{
					saved = serializer.Serialize(page);
					setTemplateCode(saved, new DesignPageInfo(page).GetFontFileNames());
					page.Modified = false;
				};
				tools.Items.Add(save);
				// 061's print preview (PrintingService.ShowPrintPreview: the page on its printer's paper), which nothing built called: its label window is in no part
				ToolStripButton preview = new ToolStripButton(MultiLang.TR.Translate("_BLIKXw-964", "Preview")) { Name = "preview" };
				preview.Click += (s, e) => PrintingService.ShowPrintPreview(page);
				tools.Items.Add(preview);
				form.Text = label.Name;
				form.Controls.Add(surface);
				form.Controls.Add(tools);
				form.FormClosed += (s, e) => openForms.Remove(form);
				openForms.Add(form);
				form.ShowDialog();
			}
			code = saved ?? label.TemplateCode;
			return saved != null ? DialogResult.Yes : DialogResult.No;
		}
	}
}
