using Android.Content;
using Android.Content.PM;
using Alnotor.Compact.Hardware.Ixvenor.i6200s;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Core.Ixvenor.i6200s
{
	/// <summary>
	/// Landscape variant of the SDK device that reports a non-hardware scanner, a visible action
	/// bar and a hidden left menu in landscape.
	/// </summary>
	public class IxvenorUBXSQ46MobileComputer : IxvenorSDKMobileComputer
	{
		BarcodeScanner _scanner;
		public override bool IsHardwareScanner => false;

		public override bool? PreferredActionBarHidden => false;

		public override bool? PreferredLeftMenuLandscapeHidden => true;

		public override ScreenOrientation? PreferredScreenOrientation => ScreenOrientation.Landscape;

		/// <summary>
		/// A separate cached IxvenorU2BarcodeScanner replaces the base scanner, so this getter
		/// never creates the base's SDK scanner.
		/// </summary>
		public override BarcodeScanner Scanner
		{
			get
			{
				if (_scanner == null)
					_scanner = new IxvenorU2BarcodeScanner();
				return _scanner;
			}
		}

		public IxvenorUBXSQ46MobileComputer(Context context) : base(context)
		{

		}

	}
}
