extern alias client;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Point Mobile driver (105, Alnotor.Compact.Core.PointMobile.dll) beside the client, over the DeviceApi and
	/// PM_DecodeApi stand-ins: the client takes it as its device, whose id is the model and the terminal's serial number,
	/// and its scanner is switched on and off through the engine library. (Its reads are window messages the engine
	/// posts, which no stand-in can post here.)
	/// </summary>
	public class PointMobileDriverTests
	{
		[Fact]
		public void PM260_IsTheDevice_WithTheSerialAsId() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.PointMobile").PM260_IsTheDevice_WithTheSerialAsId(); }

		/// <summary>Runs in the client's domain with the Point Mobile driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void PM260_IsTheDevice_WithTheSerialAsId()
			{
				DeviceApi.CDeviceApi.SerialNumber = "PM26012345";
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.PM260MobileComputer", device.GetType().FullName);
				Assert.Equal("PM260-PM26012345", device.GetDeviceId());
				device.TurnOnScanner();
				Assert.True(device.Scanner.IsTurnedOn);
			}
		}
	}
}
