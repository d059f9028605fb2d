extern alias client;
using Alnotor.Compact.Core.Android;
using Alnotor.Compact.Hardware.Seuic;
using Android.App;
using Android.Content;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Android drivers over the handheld client (006, 014): the client loads the default Android driver
	/// (AndroidMobileComputer's) from the Alnotor.Compact.Core.*.dll beside it, and an intent-based scanner of 014 hands
	/// the code of the scanner service's broadcast to the client's scan event.
	/// </summary>
	public class AndroidDriverTests
	{
		[Fact]
		public void DefaultAndroidDriver_IsTheClientsDevice() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").DefaultAndroidDriver_IsTheClientsDevice(); }

		[Fact]
		public void SeuicScanner_BroadcastReachesTheScanEventOnce() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Android").SeuicScanner_BroadcastReachesTheScanEventOnce(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void DefaultAndroidDriver_IsTheClientsDevice()
			{
				Assert.IsType<DefaultMobileComputer>(CommonDevice.Current);
			}

			public void SeuicScanner_BroadcastReachesTheScanEventOnce()
			{
				var scanner = new SeuicD310cScanner(Application.Context);
				string scanned = null;
				scanner.Scan += (sender, e) => scanned = e.BarcodeData.BarcodeRaw;
				scanner.TurnOn();
				var broadcast = new Intent("com.android.server.scannerservice.broadcast");
				broadcast.PutExtra("scannerdata", "4607001234561");
				Application.Context.SendBroadcast(broadcast);

				Assert.Equal("4607001234561", scanned);
				Assert.False(scanner.IsTurnedOn);
				scanner.Dispose();
			}
		}
	}
}
