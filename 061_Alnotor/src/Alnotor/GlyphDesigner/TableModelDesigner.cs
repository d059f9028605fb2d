/*
 * Model designer for table glyphs: bindings are created as TableDataBinding, and the BindingFormat
 * property is hidden after base filtering.
 */
using System.Collections.Generic;
using MultiLang;
using Special.Design;
using Special.Gui;

namespace Alnotor.GlyphDesigner {
	/// <inheritdoc />
	public class TableModelDesigner : Alnotor.GlyphDesigner.LabelDesign.DevXGlyphModelDesigner {
		/// <inheritdoc />
		public TableModelDesigner(Special.Gui.Glyph glyph, Special.Design.DesignPage designPage) : base(glyph, designPage) { }
		
		/// <inheritdoc />
		protected override DataBinding CreateDataBinding(string bindingName, string componentName) {
			return new TableDataBinding(componentName, bindingName);
		}

		/// <inheritdoc />
		public override void FilterProperties(PropertyDescriptorCollection properties) {
			base.FilterProperties(properties);
			// The search ignores case; when no such property exists the collection is left as it
			// is.
			var property = properties.Find("BindingFormat", true);
			if (property != null) {
				properties.Remove(property);
			}
		}
	}	
}
