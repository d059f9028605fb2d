/*
 * A form whose only control is a label filling the whole window with "Идет выполнение..." centered
 * in it; the constructor builds it, and the null check in InitializeControls stops repeated calls
 * from adding a second label.
 */
using System.Windows.Forms;
using Alnotor.CompactForms;
using Alnotor.Warehouse;
using System.Drawing;
namespace Alnotor.Warehouse.Compact
{
	public class LongProcessingForm : Alnotor.CompactForms.Form
	{
		#region Constructors
		public LongProcessingForm()
		{
			InitializeControls();
		}
		#endregion
		#region Internals
		Alnotor.CompactForms.Label _dispLabel;
		#endregion
		#region InitializeControls
		private void InitializeControls()
		{
			if (_dispLabel != null)
				return;
			_dispLabel = new Alnotor.CompactForms.Label();
			_dispLabel.Dock = DockStyle.Fill;
			_dispLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;			
			_dispLabel.Text = "Идет выполнение...";
			Controls.Add(_dispLabel);
		}
		#endregion
	}
}
