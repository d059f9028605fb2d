/*
 * Adapts the SDK's Barcode1D singleton to IBarcodeHardwareImpl by forwarding power, open/close,
 * scan and stop calls. Barcode1DImpl passes this adapter to BarcodeBaseImpl and is the scanner
 * DorvatorMobileComputer falls back to.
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
	class Barcode1DHardwareImpl : IBarcodeHardwareImpl
	{
		public Barcode1DHardwareImpl()
		{
			// The singleton is captured once, and every later call forwards to it.
			_instance = Barcode1D.Instance;
		}

		Barcode1D _instance;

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

	class Barcode1DImpl : BarcodeBaseImpl
	{
		internal Barcode1DImpl() : base(new Barcode1DHardwareImpl())
		{
		}
	}
}
