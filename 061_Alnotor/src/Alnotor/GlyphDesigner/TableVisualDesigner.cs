/*
 * Visual designer for a table glyph: it offers an Add a line command, builds the table's selection
 * designer and shapes the property grid. The AddRow verb is static and shared by all instances;
 * selecting a table turns it on and dropping the selection turns it off. ExecuteCommand routes the
 * verb's name to AddRow, which grows the table and copies its height to the glyph.
 */
using Alnotor.GlyphDesigner;
using DevExpress.XtraReports.UI;
using Special.Design;
using Special.Gui;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using MultiLang;
using System.Drawing.Design;
using ActionResult = System.Windows.Forms.DialogResult;

namespace Alnotor.GlyphDesigner {
	/// <inheritdoc />
	public class TableVisualDesigner : GlyphVisualDesigner {
		/// <summary>
		/// Shared by every table designer, so its active state follows whichever table was last
		/// selected or dropped.
		/// </summary>
		private static DesignVerb addRow;
		
		/// <inheritdoc />
		public TableVisualDesigner(Special.Gui.Glyph component, GlyphDesignerPage designPage) : base(component, designPage) { }
		
		/// <inheritdoc />
		public TableVisualDesigner(object component, Special.Gui.Glyph componentGlyph, GlyphDesignerPage designPage) : base(component, componentGlyph, designPage) { }

		/// <summary>
		///   Элемент таблицы
		/// </summary>
		public TableGlyph TableGlyph {
			get { return this.Component as TableGlyph; }
		}
		
		/// <summary>
		///   Таблица элемента
		/// </summary>
		public TableXRControl Table {
			get { return (Component as TableGlyph).Table;}
		}

		#region Commands
		static TableVisualDesigner() {
			addRow = new DesignVerb("AddRow", TR.Translate("BLLxpg-63", "Add a line"), "Table");
		}

		/// <summary>
		///   Добавить комманды таблицы
		/// </summary>
		public static DesignVerb[] GetCommands() {
			return new DesignVerb[] { addRow };
		}

		/// <inheritdoc />
		public override void ExecuteCommand(string commandName) {
			switch (commandName) {
				// Must match the name the verb is created with; other names are ignored.
				case "AddRow":
					AddRow();
					break;
			}
		}

		/// <inheritdoc />
		protected override void OnComponentSelected(Special.Design.SelectionService selectionService) {
			addRow.SetActive(true);
			base.OnComponentSelected(selectionService);
		}

		/// <inheritdoc />
		protected override void OnComponentSelectionDropped(Special.Design.SelectionService selectionService) {
			addRow.SetActive(false);
			base.OnComponentSelectionDropped(selectionService);
		}
		
		#endregion

		private void AddRow() {
			if (Table.Rows.Count > 0) {
				Table.InsertRowBelow(Table.Rows[Table.Rows.Count - 1]);
			} else {
				// With no rows, a two-cell row is built by hand: a table 650 wide gives cells of
				// 325 each, and integer division drops the remainder for odd widths.
				const int NoColumn = 2;
				int width = Table.Width / NoColumn;

				XRTableRow newRow = new XRTableRow();

				for (int iCol = 0; iCol < NoColumn; iCol++) {
					XRTableCell newCell = new XRTableCell();
					newCell.Text = "Cell_" + (iCol + 1);
					newCell.Width = width;
					newRow.Cells.Add(newCell);
				}

				Table.Rows.Add(newRow);
				Table.Height += newRow.Height;
			}
			// The glyph's height is set from the table after either branch, so the two stay the
			// same height.
			this.TableGlyph.Height= Table.Height;
		}
		
		/// <inheritdoc />
		protected override SelectionDesignerBase CreateSelectionDesigner() {
			return new TableSelectionDesigner(Component, ComponentGlyph, this.Visual, this.DesignPage);
		}
		
		/// <inheritdoc />
		public override void FilterProperties(Special.Design.PropertyDescriptorCollection properties) {
			base.FilterProperties(properties);
			
			// Text, TextAlignment, WordWrap and RotationAngle are removed, the search ignores
			// case, and names that are not found are skipped.
			var textProp = properties.Find("Text", true);
			if (textProp != null) {
				properties.Remove(textProp);
			}
			
			var textAlignmentProp = properties.Find("TextAlignment", true);
			if (textAlignmentProp != null) {
				properties.Remove(textAlignmentProp);
			}
			
			var wordWrapProp = properties.Find("WordWrap", true);
			if (wordWrapProp != null) {
				properties.Remove(wordWrapProp);
			}
			
			var rotationAngleProp = properties.Find("RotationAngle", true);
			if (rotationAngleProp != null) {
				properties.Remove(rotationAngleProp);
			}
			
			// Adds a Columns entry whose EditorAttribute makes the grid open ColumnsEditor, shown
			// under the Display category.
			var colsProp = new Special.Design.PropertyDescriptor(
				Table,
				"Columns",
				TR.Translate("BLLsLg-3", "Columns"),
				new Attribute[] { 
					new EditorAttribute(typeof(ColumnsEditor), typeof(UITypeEditor)),
					new CategoryAttribute(TR.Translate("BLLv8g-42", "Display"))
				}
			);
			
			properties.Add( colsProp );
		}
	}
}
