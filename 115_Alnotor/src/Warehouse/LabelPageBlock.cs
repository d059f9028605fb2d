/*
 * A page block of text whose alignment starts at ContentAlignment.TopCenter; Text starts empty and
 * is edited through a string editor named by assembly-qualified string.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4RA-826", "Text")]
	public class LabelPageBlock : FormattedPageBlock
	{
		public LabelPageBlock()
		{
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public ContentAlignment Align
		{
			get { return this.align; }
			set { this.align = value; }
		}
		
		private string text = "";
		private ContentAlignment align = ContentAlignment.TopCenter;
	}
}
