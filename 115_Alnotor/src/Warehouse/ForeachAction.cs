/*
 * A group action that always repeats: Cyclic is overridden to return true, ignore writes and stay
 * hidden from the property grid, so the only setting it adds is the Items string, which starts
 * empty.
 */
using System.Runtime.InteropServices;
using Alnotor.Warehouse.Design;
using MultiLang;


namespace Alnotor.Warehouse
{
	[ComVisible(false)]
	[ml_DisplayTypeName("BMG4Ig-818", "Loop")]
	[ml_DisplayGroup("BMG4JA-819", "Programming")]	
	[Alnotor.ComponentModel.ServerHosted( true )]
	[Icon(@"Action - Foreach")]
	public class ForeachAction : GroupAction
	{
		public ForeachAction()
		{
		}

		[System.ComponentModel.Browsable( false )]
		public override bool Cyclic
		{
			get{ return true; }
			set{ /*do nothing*/ }
		}

		[System.ComponentModel.Editor(@"Alnotor.Warehouse.Design.StringEditorTextNotEditable, Alnotor.ZalvaVik.Design", typeof(System.Drawing.Design.UITypeEditor))]
		public string Items
		{
			get{ return this.items; }
			set{ this.items = value; }
		}

		private string items = "";
	}
}
