using System;
using System.Globalization;
using System.Windows.Forms;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// The quantity box's calculator (SimpleQuantityAction opens it with the Right key at the end of the box; in no
	/// part, written from that call): a dialog over the value, where the operator types an arithmetic expression
	/// ("12*3+4"); Enter gives its result, Escape or an expression that can not be computed gives the value back.
	/// </summary>
	public static class Calculator
	{
		public static double Calculate(double value)
		{
			using (Form dialog = new Form())
			using (TextBox box = new TextBox())
			{
				box.Dock = DockStyle.Top;
				box.Text = value.ToString(CultureInfo.InvariantCulture);
				box.KeyDown += delegate(object sender, KeyEventArgs e)
				{
					if (e.KeyCode == Keys.Enter)
						dialog.DialogResult = DialogResult.OK;
					else if (e.KeyCode == Keys.Escape)
						dialog.DialogResult = DialogResult.Cancel;
				};
				dialog.Text = LR.Get("Calculator");
				dialog.Controls.Add(box);
				if (dialog.ShowDialog() != DialogResult.OK)
					return value;
				try
				{
					return Convert.ToDouble(new System.Data.DataTable().Compute(box.Text, ""), CultureInfo.InvariantCulture);
				}
				catch (Exception)
				{
					return value;
				}
			}
		}
	}
}
