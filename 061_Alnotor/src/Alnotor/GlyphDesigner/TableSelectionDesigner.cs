/*
 * Supplies the selection box for a table glyph. TableSelectionDesigner creates a TableSelector for
 * the selected glyph, passing the visual as its host panel, and the selector turns rotation off.
 */
using System.Windows.Forms;
using Special.Gui;
using Special.Design;
using DevExpress.XtraReports.UI;

namespace Alnotor.GlyphDesigner {
	/// <inheritdoc />
	public class TableSelectionDesigner : GlyphSelectionDesigner {
		/// <inheritdoc />
		public TableSelectionDesigner(
			object component,
			Glyph componentGlyph,
			Glyph visual,
			DesignPage designPage
		) : base(component, componentGlyph, visual, designPage) { }

		/// <inheritdoc />
		protected override SelectionBox CreateSelectionBox() {
			// The as cast hands the selector null when the visual is not a
			// TransformationHostPanel.
			return new TableSelector(SelectedGlyph, Visual as TransformationHostPanel, DesignPage);
		}
	}
}

namespace Alnotor.GlyphDesigner {
	/// <summary>
	///   Выделятор таблицы
	/// </summary>
	public class TableSelector : SelectionBox {
		private System.Collections.Hashtable rowToSelector = new System.Collections.Hashtable();
		
		public TableSelector(Special.Gui.Glyph component, TransformationHostPanel pad, GlyphDesignerPage designPage) : base(component, pad, designPage) {
			// Set in the constructor, so rotation is off from the moment the box is created.
			this.EnableRotating = false;
		}

		/// <summary>
		///   Выделенный элемент таблицы
		/// </summary>
		public TableGlyph TableGlyph {
			get { return component as TableGlyph;}
		}
		
		/// <summary>
		///   Таблица выделенного элемента
		/// </summary>
		public TableXRControl Table {
			// Reads the control from the glyph on each call, so it follows whatever control the
			// glyph holds at that time.
			get { return this.TableGlyph.XrControl as TableXRControl;}
		}

		/// <inheritdoc />
		protected override void OnSizeChanged() {
			base.OnSizeChanged();
		}

		/// <inheritdoc />
		protected override void InitializeComponent() {
			base.InitializeComponent();
		}
	}
}
