/*
 * Opens a modal dialog from the property grid to edit a table's columns. EditValue takes the table
 * from the grid's wrapped TableGlyph and shows ColumnsEditorForm through the editor service. On OK
 * it returns the table's column collection; otherwise it returns the value unchanged.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Alnotor.GlyphDesigner {
	/// <summary>
	///   Редактор колонок
	/// </summary>
	public class ColumnsEditor : UITypeEditor {
		/// <inheritdoc />
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
			return UITypeEditorEditStyle.Modal;
		}

		/// <inheritdoc />
		public override System.Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			var wrapper = context.Instance as Special.Design.ComponentPropertiesWrapper;
			var table = (wrapper.Component as TableGlyph).Table;
			
			if (table != null) {
				// access the IWindowsFormsEditorService service, which is used to show the dialog
				var edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc == null) {
					return value;
				}
				var editor = new ColumnsEditorForm(table);

				if (edSvc.ShowDialog(editor) == DialogResult.OK) {
					// The form's closing handler has already refilled this same collection with
					// the edited columns before ShowDialog returns.
					return editor.Table.Columns;
				}
				return value;
			}
			
			return base.EditValue (context, provider, value);
		}
	}
}
