extern alias client;
using Xunit;
using BarcodeType = client::Alnotor.Barcoding.BarcodeType;
using BluetoothDevice = client::Alnotor.Warehouse.Compact.BluetoothDevice;
using BluetoothDiscoveryCallback = client::Alnotor.Warehouse.Compact.BluetoothDiscoveryCallback;
using BluetoothInterface = client::Alnotor.Warehouse.Compact.BluetoothInterface;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;
using ScanEventArgs = client::Alnotor.Barcoding.ScanEventArgs;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Datalogic driver (133, Alnotor.Compact.Core.Datalogic.dll) beside the client, over the datalogic SDK
	/// stand-ins: the client takes it as its device, whose id is the terminal's name and serial number, and a good read
	/// of the laser engine reaches the client's scan event with its symbology mapped.
	/// </summary>
	public class DatalogicDriverTests
	{
		[Fact]
		public void Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic").Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped(); }

		/// <summary>
		/// The Falcon driver (116, Alnotor.Compact.Core.Datalogic.Falcon.dll), over the Terminal.API stand-in: its id is
		/// PSC- and the serial number, and a trigger read, posted to the driver's message window, reaches the client's
		/// scan event once the scanner set the trigger to read barcodes.
		/// </summary>
		[Fact]
		public void Falcon_IsTheDevice_AndItsWindowTakesTheRead() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic.Falcon").Falcon_IsTheDevice_AndItsWindowTakesTheRead(); }

		/// <summary>The Falcon driver's UPC-A read arrives as UPC-A.</summary>
		[Fact]
		public void Falcon_UpcARead_ArrivesAsUpcA() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic.Falcon", "UpcA").Falcon_UpcARead_ArrivesAsUpcA(); }

		/// <summary>
		/// The Memor X3 driver (069, Alnotor.Compact.Core.Datalogic.Memor.X3): its Bluetooth ring scanner, made for the
		/// device of a name, takes that device from the discovery and not another one found after it.
		/// </summary>
		[Fact]
		public void MemorX3RingScanner_TakesTheNamedDeviceOfTheDiscovery() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Datalogic.Memor.X3").MemorX3RingScanner_TakesTheNamedDeviceOfTheDiscovery(); }

		/// <summary>A radio whose discovery finds the given devices, in order.</summary>
		class FoundRadio : BluetoothInterface
		{
			public BluetoothDevice[] Devices;
			public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

			protected override System.Collections.Generic.List<BluetoothDevice> DiscoverDevices(int maxDevices, BluetoothDiscoveryCallback onDeviceFound, System.Threading.WaitHandle stopEvent)
			{
				foreach (var device in Devices)
					onDeviceFound(device);
				Done.Set();
				return new System.Collections.Generic.List<BluetoothDevice>(Devices);
			}
		}

		/// <summary>A device that counts its connections.</summary>
		class CountedDevice : BluetoothDevice
		{
			public int Connections;

			public CountedDevice(string name, byte address) : base(name, new byte[] { address, 0, 0, 0, 0, 0 }) { }

			public override System.IO.Stream Connect()
			{
				Connections++;
				return new System.IO.MemoryStream();
			}
		}

		/// <summary>Runs in the client's domain with the Datalogic driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void MemorX3RingScanner_TakesTheNamedDeviceOfTheDiscovery()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.MemorX3MobileComputer", device.GetType().FullName);
				var ring = new CountedDevice("FS02", 1);
				var other = new CountedDevice("Headset", 2);
				var radio = new FoundRadio { Devices = new BluetoothDevice[] { ring, other } };
				var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
				device.GetType().GetField("_bluetooth", flags).SetValue(device, radio);

				var scannerType = device.GetType().Assembly.GetType("Alnotor.Compact.Core.Datalogic.Memor.X3.PostechFS02RingScaner.PostechFs02RingBarcodeScaner");
				var scanner = System.Activator.CreateInstance(scannerType, flags | System.Reflection.BindingFlags.Public, null, new object[] { "FS02" }, null);
				Assert.True(radio.Done.WaitOne(10000));

				Assert.Same(ring, scannerType.GetField("_device", flags).GetValue(scanner));
				Assert.Equal(1, ring.Connections);
				Assert.Equal(0, other.Connections);
			}

			public void Datalogic_IsTheDevice_WithNameAndSerialAsId_AndItsScanArrivesMapped()
			{
				datalogic.device.Device.Name = "Skorpio X3";
				datalogic.device.Device.SerialNumber = "S13D01234";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.DatalogicMobileComputer", device.GetType().FullName);
				Assert.Equal("SkorpioX3-S13D01234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				var engine = datalogic.datacapture.ScannerEngine.Last;
				Assert.False(engine.Read("12345670", (datalogic.pdc.BARCODE_Identifier)2050));
				device.TurnOnScanner();
				// 2050: the engine's identifier of Interleaved 2 of 5
				Assert.True(engine.Read("12345670", (datalogic.pdc.BARCODE_Identifier)2050));
				Assert.Equal("12345670", scan.Barcode);
				Assert.Equal(BarcodeType.Interleaved2of5, scan.BarcodeData.BarcodeType);
			}

			public void Falcon_IsTheDevice_AndItsWindowTakesTheRead()
			{
				Terminal.API.UnitAPI.SerialNumber = "F3A01234";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.FalconMobileComputer", device.GetType().FullName);
				Assert.Equal("PSC-F3A01234", device.GetDeviceId());

				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				Assert.False(Terminal.API.DcdHandle.Last.Read("4600000000003", Terminal.API.CodeId.EAN_13));
				device.TurnOnScanner();
				Assert.True(Terminal.API.DcdHandle.Last.Read("4600000000003", Terminal.API.CodeId.EAN_13));
				Assert.Equal("4600000000003", scan.Barcode);
			}

			public void Falcon_UpcARead_ArrivesAsUpcA()
			{
				var device = CommonDevice.Current;
				ScanEventArgs scan = null;
				device.Scan += (sender, e) => scan = e;
				device.TurnOnScanner();
				Assert.True(Terminal.API.DcdHandle.Last.Read("036000291452", Terminal.API.CodeId.UPC_A));
				Assert.Equal(BarcodeType.UPCA, scan.BarcodeData.BarcodeType);
			}
		}
	}
}
