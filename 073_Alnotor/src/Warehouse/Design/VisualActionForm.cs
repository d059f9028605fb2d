/*
 * A Windows Forms window whose layout and Shown handler hookup come from InitializeComponent,
 * called in the constructor.
 */
using System;
using System.Windows.Forms;

using DevExpress.XtraBars;

namespace Alnotor.Warehouse.Design
{
	public partial class VisualActionForm : Form
	{

		public VisualActionForm()
		{
			InitializeComponent();
		}

		private void VisualActionForm_Shown(object sender, EventArgs e)
		{
		}
	}
}
