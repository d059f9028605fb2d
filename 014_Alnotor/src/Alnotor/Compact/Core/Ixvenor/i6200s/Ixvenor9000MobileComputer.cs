/*
 * Describes a device whose pinpad and cash register are reported as built-in only, layered on the
 * SDK base class. The cash register, its device view and the Bluetooth interface are each created
 * on first request and cached, so later calls return the same instance. The settings lookup
 * refreshes the register book before searching it.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using Alnotor.Warehouse;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.KKM.Ixvenor9000;

namespace Alnotor.Compact.Core.Ixvenor.i6200s
{
	public class Ixvenor9000MobileComputer : IxvenorSDKMobileComputer
	{
		private const string DEVICE_NAME = "Ixvenor i9000s";
		private Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface _bluetooth = null;
		private CashRegisterDeviceView _deviceView;
		private Alnotor.Warehouse.Compact.CashRegister _builtInCashRegister;

		public override bool IsBuiltInPinpadOnly => true;

		public override bool IsBuiltInCashRegisterOnly => true;

		public override Warehouse.Compact.Bluetooth.BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetooth != null)
					return _bluetooth;
				return _bluetooth = new Alnotor.Warehouse.Compact.Bluetooth.BluetoothInterface();
			}
		}

		public Ixvenor9000MobileComputer(Context context) : base(context)
		{
		}

		public override CashRegister CreateBuiltInCashRegister()
		{
			// The first call builds an Ixvenor9000ServiceCashRegister through
			// CreateBuiltInIxvenor, and every later call returns that same object.
			if (_builtInCashRegister != null)
				return _builtInCashRegister;
			return _builtInCashRegister = CreateBuiltInIxvenor();
		}

		public override Warehouse.Compact.Model.PinpadProviderDescription GetBuiltInPinpadProvider()
		{
			return Warehouse.Compact.Pinpad.PinpadServiceFactory.CreateAzurPosPinpadDescription();
		}

		public override CashRegisterDeviceView GetBuiltInCashRegisterDeviceView()
		{
			if (_deviceView != null)
				return _deviceView;
			// Built once with the fixed DEVICE_NAME and IsBuiltIn set, then reused on later calls.
			return _deviceView = new CashRegisterDeviceView()
			{
				Name = DEVICE_NAME,
				IsBuiltIn = true
			};
		}

		public override ICashRegister GetBuiltInCashRegisterSettings()
		{
			// The book is refreshed before the scan so the search sees current entries; the first
			// Atol entry wins, and null comes back when the book is empty or holds no Atol.
			CashRegistersBook.Update();
			foreach (ICashRegister setting in CashRegistersBook.CashRegisters)
			{
				if (setting is Atol)
					return setting;
			}

			return null;
		}

		private CashRegister CreateBuiltInIxvenor()
		{
			return new Ixvenor9000ServiceCashRegister();
		}
	}
}
