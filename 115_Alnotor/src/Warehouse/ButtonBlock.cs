/*
 * A page block holding a button caption and a Direction reference, both starting as empty strings;
 * in the designer Direction is picked through an action-reference editor and converter that are
 * named by assembly-qualified string.
 */
using System.Runtime.InteropServices;
using MultiLang;

namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4KQ-820", "Button")]
	public class ButtonBlock : FormattedPageBlock
	{
		public ButtonBlock()
		{
		}

		public string Text
		{
			get{ return this.text; }
			set{ this.text = value; }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.ActionReferenceEditor, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		[System.ComponentModel.TypeConverter("Alnotor.Warehouse.Design.ActionReferenceTypeConverter, Alnotor.ZalvaVik.Design")]
		public string Direction
		{
			get{ return this.direction; }
			set{ this.direction = value; }
		}

		private string text = "";
		private string direction = "";
	}
}
