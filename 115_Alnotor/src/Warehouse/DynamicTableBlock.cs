/*
 * A page block that pairs a collection of item columns with a ViewItems string, which starts
 * empty; the designer edits the columns through a collection editor and converter and edits
 * ViewItems through a separate string editor, all named by assembly-qualified string.
 */
using System.Runtime.InteropServices;
using MultiLang;
using Alnotor.Warehouse.Design;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4LQ-821", "Dynamic table")]
	public class DynamicTableBlock : FormattedPageBlock
	{
		public DynamicTableBlock()
		{
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.ItemsViewColumnsEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public ItemsColumnCollection Columns
		{
			// Get-only: the collection is created with the block and never swapped, so columns
			// change only through its own methods.
			get{ return this.columns; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string ViewItems
		{
			get{ return this.viewItems; }
			set{ this.viewItems = value; }
		}

		private ItemsColumnCollection columns = new ItemsColumnCollection();		
		private string viewItems = "";
	}
}
