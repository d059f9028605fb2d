// Written from its caller (PrinterSelectAction's "Printer selection by URL"); in no part.
using System;
using System.Drawing;
using System.Windows.Forms;

using Alnotor.Compact;
using Alnotor.CompactForms;
using Alnotor.Printing;

namespace Alnotor.Warehouse.Compact
{
	/// <summary>
	/// Chooses a network (Wi-Fi) printer by its address, IP:Port: Enter takes it (IsResultOK, Url "tcp://IP:Port",
	/// Result the printer) and closes the form, Escape closes it unchosen; AfterClose tells the caller either way.
	/// </summary>
	public class SelectWiFiPrinterForm : Alnotor.CompactForms.Form
	{
		private System.Windows.Forms.TextBox addressBox = new System.Windows.Forms.TextBox();

		public event AfterCloseSelectWiFiPrinterForm AfterClose;

		public bool IsResultOK { get; private set; }

		public string Url { get; private set; }

		public IPrinterDevice Result { get; private set; }

		public SelectWiFiPrinterForm()
		{
			addressBox.Bounds = new Rectangle(4, 4, 228, 20);
			addressBox.KeyDown += new KeyEventHandler(addressBox_KeyDown);
			Controls.Add(addressBox);
		}

		private void addressBox_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				SelectPrinter(addressBox.Text);
			else if (e.KeyCode == Keys.Escape)
				Close();
		}

		/// <summary>
		/// An address that is not IP:Port is refused and the form stays.
		/// </summary>
		public bool SelectPrinter(string address)
		{
			TcpIpDevice printer;
			try
			{
				printer = new TcpIpDevice("tcp://" + address.Trim());
			}
			catch (Exception)
			{
				AudioPlayer.PlayError();
				Baloon.ShowError(LR.Get("Error connecting the printer. Check the IP address and connection port."));
				return false;
			}
			Result = printer;
			Url = printer.Url;
			IsResultOK = true;
			Close();
			return true;
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			if (AfterClose != null)
				AfterClose(this);
		}
	}
}
