/*
 * Adapts the SDK's Barcode2D singleton to IBarcodeHardwareImpl, forwarding power, open/close, scan
 * and stop calls. Barcode2DImpl passes this adapter to BarcodeBaseImpl through a public
 * constructor.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Rscja.Deviceapi;

namespace Alnotor.Compact.Core.Dorvator.ScannerImpl
{
	class Barcode2DHardwareImpl : IBarcodeHardwareImpl
	{
		public Barcode2DHardwareImpl()
		{
			// The singleton is captured once, and every later call forwards to it.
			_instance = Barcode2D.Instance;
		}

		Barcode2D _instance;

		public bool IsPowerOn
		{
			get
			{
				return _instance.IsPowerOn;
			}
		}

		public void Close()
		{
			_instance.Close();
		}

		public void Open()
		{
			_instance.Open();
		}

		public string Scan()
		{
			return _instance.Scan();
		}

		public void StopScan()
		{
			_instance.StopScan();
		}
	}

	class Barcode2DImpl : BarcodeBaseImpl
	{
		public Barcode2DImpl() : base(new Barcode2DHardwareImpl()) { }
	}
}
