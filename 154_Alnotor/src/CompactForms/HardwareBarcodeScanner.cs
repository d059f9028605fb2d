namespace Alnotor.CompactForms
{
	/// <summary>
	/// The scanner box of the actions that take a scanned code on their own screen (ErrorAddAction,
	/// ClassificatorUsingAction); in no part, written from its callers: the forms' scanner box, whose code is
	/// Barcode and whose captured scans reach BarcodeCaptured as BarcodeEventArgs.
	/// </summary>
	public class HardwareBarcodeScanner : BarcodeScanner
	{
		public new event BarcodeEventHandler BarcodeCaptured;

		public HardwareBarcodeScanner()
		{
			base.BarcodeCaptured += (sender, e) =>
			{
				if (BarcodeCaptured != null)
					BarcodeCaptured(this, new BarcodeEventArgs(e.BarcodeString, true));
			};
		}

		public string Barcode
		{
			get { return Text; }
			set { Text = value; }
		}
	}
}
