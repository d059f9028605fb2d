/*
 * Designer for a TableBlock that hides its separate Columns and Rows properties. In their place it
 * shows one translated Table property, edited with FormattedPageTableEditor and shown through
 * TableBlockTypeConverter.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Design
{
	/// <summary>
	/// Summary description for TableBlockDesigner.
	/// </summary>
	internal class TableBlockDesigner : IDesigner
	{

		/// <summary>
		/// The host is not used.
		/// </summary>
		public TableBlockDesigner(TableBlock tableBlock, EnvironmentHost host)
		{
			this.tableBlock = tableBlock;
		}

		#region Component implementation
		public object Component
		{
			get
			{
				return this.tableBlock;
			}
		}
		#endregion

		/// <summary>
		/// Returns the same object as Component, typed as TableBlock, so the replacement descriptor
		/// can bind to it.
		/// </summary>
		public TableBlock Table
		{
			get
			{
				return tableBlock;
			}
		}

		/// <summary>
		/// Columns and Rows are removed only when present, but the Table property is always added.
		/// </summary>
		public void FilterProperties(PropertyDescriptorCollectionEx properties)
		{
			PropertyDescriptor columnProp = properties.Find("Columns", true);
			if (columnProp != null) properties.Remove(columnProp);

			PropertyDescriptor rowsProp = properties.Find("Rows", true);
			if (rowsProp != null) properties.Remove(rowsProp);

			// replace the tablePrint property
			EnvPropertyDescriptor prop = new EnvPropertyDescriptor(this,
				"Table", 
				MultiLang.TR.Translate("BLIKcg-1444", "Table"), 
				new Attribute[] { new System.ComponentModel.EditorAttribute(typeof(Design.FormattedPageTableEditor), typeof(UITypeEditor)),
								  new System.ComponentModel.TypeConverterAttribute(typeof(Design.TableBlockTypeConverter)) });
			properties.Add(prop);
		}
		
		private TableBlock tableBlock;
	}
}
