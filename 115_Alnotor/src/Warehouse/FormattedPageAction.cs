/*
 * A visual action that lays out a report page from a background colour starting white, an ordered
 * list of blocks, and a single-page flag that starts false.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using System.Drawing;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4Og-823", "Report view")]
	[ml_DisplayGroup("BMG4Ow-824", "Visual, optional")]
	[Icon(@"Action - Информация о документе")]
	public class FormattedPageAction : VisualAction
	{
		public FormattedPageAction()
		{
		}

		public System.Drawing.Color BackColor
		{
			get{ return this.backColor; }
			set{ this.backColor = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.FormattedPageBlocksEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.CollectionTypeConverter, Alnotor.ZalvaVik.Design")]
		public FormattedPageBlockCollection Blocks
		{
			// Get-only; the collection accepts any FormattedPageBlock, including ButtonBlock,
			// TableBlock and the other subclasses, and throws ArgumentException on null or any
			// other type.
			get{ return this.blocks; }
		}

		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.BooleanTypeConverter, Alnotor.ZalvaVik.Design")]
		public bool SinglePage
		{
			get{ return this.singlePage; }
			set{ this.singlePage = value; }
		}		

		private Color backColor = Color.White;
		private FormattedPageBlockCollection blocks = new FormattedPageBlockCollection();		
		private bool singlePage = false;
	}
}
