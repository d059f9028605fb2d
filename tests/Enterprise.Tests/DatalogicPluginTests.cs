using System.Collections.Generic;
using Alnotor.Barcoding;
using Android.App;
using Android.Content;
using Com.Alnotor.Barcoding;
using Com.Datalogic.Decode;
using Xunit;

namespace Enterprise.Tests
{
	/// <summary>
	/// 162's Datalogic Skorpio 4 scanner plug-in service (over 004's RemoteBarcodeDeviceService and the Datalogic SDK
	/// stand-in), created by the name its manifest gives and driven as the host drives it: bound by its intent, called
	/// through the AIDL proxy over Binder.Transact; the engine's read comes back to the host as the plug-in's scan
	/// broadcast with the SDK's id mapped, and the scanner is off after it (one read a turn-on).
	/// </summary>
	public class DatalogicPluginTests
	{
		[Fact]
		public void Skorpio4Plugin_ReadOverBinderReachesTheHostWithItsTypeMapped() { ClientDriverDomain.Get<Runner>("ZalvaVik.Dl.S4").Skorpio4Plugin_ReadOverBinderReachesTheHostWithItsTypeMapped(); }

		[Fact]
		public void Skorpio4Plugin_DisablingGs1128TurnsItsGs1ModeOff() { ClientDriverDomain.Get<Runner>("ZalvaVik.Dl.S4").Skorpio4Plugin_DisablingGs1128TurnsItsGs1ModeOff(); }

		/// <summary>Runs in a domain of its own (the plug-in starts its own log).</summary>
		public class Runner : System.MarshalByRefObject
		{
			class HostReceiver : BroadcastReceiver
			{
				public readonly List<Intent> Scans = new List<Intent>();

				public override void OnReceive(Context context, Intent intent) => Scans.Add(intent);
			}

			public void Skorpio4Plugin_DisablingGs1128TurnsItsGs1ModeOff()
			{
				var service = (Service)System.Activator.CreateInstance(System.Type.GetType("ZalvaVik.Datalogic.Skorpio4Service, ZalvaVik.Dl.S4"), true);
				service.OnCreate();
				var bind = new Intent("com.alnotor.intent.barcodeDevicePlugin");
				var plugin = new IRemoteBarcodeDeviceInterfaceStub.Proxy(service.OnBind(bind), "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface");
				try
				{
					var gs1Mode = Com.Datalogic.Decode.Configuration.ScannerProperties.Edit(null).Code128.Gs1128;
					plugin.EnableBarcodeType((int)BarcodeType.Gs1_128, false);
					Assert.True(gs1Mode.Get());
					plugin.DisableBarcodeType((int)BarcodeType.Gs1_128);
					Assert.False(gs1Mode.Get());
				}
				finally
				{
					service.OnUnbind(bind);
				}
			}

			public void Skorpio4Plugin_ReadOverBinderReachesTheHostWithItsTypeMapped()
			{
				var service = (Service)System.Activator.CreateInstance(System.Type.GetType("ZalvaVik.Datalogic.Skorpio4Service, ZalvaVik.Dl.S4"), true);
				service.OnCreate();
				var bind = new Intent("com.alnotor.intent.barcodeDevicePlugin");
				var plugin = new IRemoteBarcodeDeviceInterfaceStub.Proxy(service.OnBind(bind), "com.alnotor.barcoding.IRemoteBarcodeDeviceInterface");
				var host = new HostReceiver();
				Application.Context.RegisterReceiver(host, new IntentFilter("com.alnotor.plugins.barcodeScannerScan"));
				try
				{
					foreach (var id in new[] { BarcodeID.Ean13Addon5, BarcodeID.NotDefined })
					{
						plugin.TurnOn();
						Assert.True(plugin.GetIsTurnedOn());
						BarcodeManager.Decode("460700123456112345", id);
						Assert.False(plugin.GetIsTurnedOn());
					}

					Assert.Equal(2, host.Scans.Count);
					Assert.Equal("460700123456112345", host.Scans[0].GetStringExtra("ScannedBarcode"));
					Assert.Equal((int)BarcodeType.EAN13_5Supps, host.Scans[0].GetIntExtra("ScannedBarcodeType", 0));
					Assert.Equal(-1, host.Scans[1].GetIntExtra("ScannedBarcodeType", 0));
				}
				finally
				{
					Application.Context.UnregisterReceiver(host);
					service.OnUnbind(bind);
				}
			}
		}
	}
}
