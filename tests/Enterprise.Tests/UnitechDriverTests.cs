extern alias client;
using Xunit;
using CommonDevice = client::Alnotor.Warehouse.Compact.CommonDevice;

namespace Enterprise.Tests
{
	/// <summary>
	/// The Unitech driver (155, Alnotor.Compact.Core.Unitech.dll) beside the client, over the USICF and coredll stand-ins:
	/// the client takes it as its device; an HT682's id is its device and platform names from KernelIoControl, another
	/// model keeps the client's id. (Its scans feeding an operation: ClientJobsTests.)
	/// </summary>
	public class UnitechDriverTests
	{
		[Fact]
		public void HT660_IsTheDevice_AndAnHT682TakesItsIdFromTheKernel() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.Unitech").HT660_IsTheDevice_AndAnHT682TakesItsIdFromTheKernel(); }

		/// <summary>Runs in the client's domain with the Unitech driver beside it (ClientDriverDomain).</summary>
		public class Runner : System.MarshalByRefObject
		{
			public void HT660_IsTheDevice_AndAnHT682TakesItsIdFromTheKernel()
			{
				var device = CommonDevice.Current;
				Assert.Equal("Alnotor.Warehouse.Compact.HT660MobileComputer", device.GetType().FullName);
				System.Environment.SetEnvironmentVariable("COREDLL_PRESETID", "A 12;34");
				System.Environment.SetEnvironmentVariable("COREDLL_PLATFORMID", "HT682");
				Assert.Equal("HT682-A1234", device.GetDeviceId());
				System.Environment.SetEnvironmentVariable("COREDLL_PLATFORMID", "HT660");
				Assert.Equal(System.Environment.MachineName, device.GetDeviceId());
				System.Environment.SetEnvironmentVariable("COREDLL_PRESETID", null);
				System.Environment.SetEnvironmentVariable("COREDLL_PLATFORMID", null);
			}
		}
	}
}
