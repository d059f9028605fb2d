extern alias client;
using System;
using System.IO;
using Xunit;
using ActionSession = client::Alnotor.Warehouse.Compact.ActionSession;
using IPinpadAction = client::Alnotor.Warehouse.Compact.IPinpadAction;
using IPinpadService = client::Alnotor.Warehouse.Compact.Pinpad.IPinpadService;
using PathConfiguration = client::Alnotor.Warehouse.PathConfiguration;
using PinpadPurchaseResult = client::Alnotor.Warehouse.Compact.Pinpad.PinpadPurchaseResult;

namespace Enterprise.Tests
{
	/// <summary>
	/// 054's AzurPOS pinpad, made from the type string the client's PinpadServiceFactory names, with the driver assembly
	/// beside the client (ClientDriverDomain). A purchase needs the register's next document number: on a device with
	/// no cash register it ends the pinpad action with the error, before the payment service is called.
	/// </summary>
	public class AzurPosPinpadTests
	{
		[Fact]
		public void AzurPinpad_FromTheFactorysTypeString_RefusesAPurchaseWithoutACashRegister() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.AzurPOS").AzurPinpad_FromTheFactorysTypeString_RefusesAPurchaseWithoutACashRegister(); }

		/// <summary>A culture whose time separator is not a colon: the reconciliation log still reads back, and the purchase goes on.</summary>
		[Fact]
		public void AzurPinpad_UnderACultureWithADotTimeSeparator_GoesOnWithThePurchase() { ClientDriverDomain.Get<Runner>("Alnotor.Compact.Core.AzurPOS").UnderDotTimeSeparator(); }

		/// <summary>Runs in the client's domain with the driver beside it (ClientDriverDomain).</summary>
		public class Runner : MarshalByRefObject
		{
			public void AzurPinpad_FromTheFactorysTypeString_RefusesAPurchaseWithoutACashRegister()
			{
				PathConfiguration.ConfigurationPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "azurpos-" + Guid.NewGuid())).FullName;
				var action = new PinpadAction();
				var pinpad = (IPinpadService)Activator.CreateInstance(Type.GetType("Alnotor.Compact.Core.AzurPOS.Pinpad.AzurPinpad, Alnotor.Compact.Core.AzurPOS", true), new object[] { action });

				pinpad.Purchase();

				Assert.Contains("подключенной кассы", action.Error);
				Assert.Null(action.Result);
				// the daily reconciliation log is begun on the first purchase
				Assert.True(File.Exists(Path.Combine(PathConfiguration.ConfigurationPath, "AzurReconsilliation.dat")));
			}

			public void UnderDotTimeSeparator()
			{
				var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.InvariantCulture.Clone();
				culture.DateTimeFormat.TimeSeparator = ".";
				var before = System.Threading.Thread.CurrentThread.CurrentCulture;
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
				try { AzurPinpad_FromTheFactorysTypeString_RefusesAPurchaseWithoutACashRegister(); }
				finally { System.Threading.Thread.CurrentThread.CurrentCulture = before; }
			}
		}

		/// <summary>The pinpad action's side, as the pinpad sees it: the amount, and what it is ended with.</summary>
		class PinpadAction : IPinpadAction
		{
			public string Error;
			public PinpadPurchaseResult Result;

			public string BluetoothDevice { get; set; }
			public string Amount { get; set; } = "10.50";
			public string Description { get; set; }
			public string ClientEmail { get; set; }
			public string ClientPhone { get; set; }
			public bool RequestScreenSignature { get; set; }
			public ActionSession Session => null;
			public void ShowState(string state, Action cancel = null) { }
			public void Finish(PinpadPurchaseResult result) => Result = result;
			public void Finish(bool OK, string errorMessage) => Error = errorMessage;
			public PinpadPurchaseResult FinishByError(string errorMessage, bool needChip, int code) { Error = errorMessage; return null; }
			public void FinishPaymentReversal(bool success, string errorMessage) => Error = errorMessage;
			public decimal GetAmount() => decimal.Parse(Amount, System.Globalization.CultureInfo.InvariantCulture);
			public string GetDescription() => Description;
			public object GetPinpadProvider() => "AzurPOS";
			public void SetSlipText(string txt) { }
		}
	}
}
