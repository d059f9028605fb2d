/*
 * Identifies and equips an HH83 handheld whose barcode scanner, RFID reader and Bluetooth all go
 * through the shared NordicApi connection. The constructor builds the barcode scanner at once, the
 * RFID reader is created on first request and reused, and Bluetooth is created lazily on first
 * access. GetModelAndCode waits for the connection, then parses the module's model info to build
 * an identifier from the model and serial number.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using MelleVia;
using Alnotor.Warehouse.Compact;
using Alnotor.Warehouse.Compact.Bluetooth;

namespace Alnotor.Compact.Hardware.Nordic
{
	public class NordicHH83MobileComputer : MobileComputer
	{
		private Context _context;

		private NordicScanner _nordicScanner;
		private RfidReader _rfidScanner;
		private BluetoothInterface _bluetooth;

		private string _manufacturer = "Nordic ID";
		private string _model = "HH83";
		private string _serialNumber = null;

		public const int GetSerialTimeoutMS = 5000;
		public const int GetSerialIntervalMS = 100;

		public NordicHH83MobileComputer(Context context)
		{
			// Starts as the upper-cased Android build model; fetchDeviceInfo replaces it when the
			// module's model info has a Model entry.
			_model = Build.Model.ToUpper();
			_context = context;
			_nordicScanner = new NordicScanner(context);
		}

		public override bool HasScannerObject { get { return true; } }

		public override BarcodeScanner Scanner
		{
			get { return _nordicScanner; }
		}

		public override bool IsRfidSupported
		{
			get { return true; }
		}

		public override bool IsSupportHardwareTriggerKey
		{
			get { return true; }
		}

		public override int GetBatteryLifePercent()
		{
			return NordicApi.NurAcces.BatteryInfo.Percentage;
		}

		public override BluetoothInterface Bluetooth
		{
			get
			{
				if (_bluetooth == null)
				{
					_bluetooth = new BluetoothInterface();
				}
				return _bluetooth;
			}
		}

		protected override RfidReader CreateRfidReaderObject()
		{
			if (_rfidScanner != null)
				return _rfidScanner;

			return _rfidScanner = new NordicRfidReader(_context);
		}

		protected override string GetModelAndCode()
		{
			// Blocks the caller until the wait task ends, passing a 100 ms interval and a 5000 ms
			// timeout, so the model info is read after the connection wait.
			var waitTask = NordicApi.GetWaitConnectionTask(GetSerialIntervalMS, GetSerialTimeoutMS);
			waitTask.Start();
			waitTask.Wait();
			
			fetchDeviceInfo();
			// _serialNumber is null until fetchDeviceInfo finds model info, so an unread or empty
			// serial yields "ERROR-ID"; for example "Model:HH83;Serial:123" yields "HH83-123".
			if (string.IsNullOrEmpty(_model) || string.IsNullOrEmpty(_serialNumber))
			{
				return "ERROR-ID";
			}
			return _model + "-" + _serialNumber;
		}

		private void fetchDeviceInfo()
		{
			var modelValues = new System.Collections.Generic.Dictionary<string, string>();
			string modelInfo = NordicApi.NurAcces.ModelInfo;

			if (!string.IsNullOrEmpty(modelInfo))
			{
				// Expects "key:value" pairs separated by semicolons; a pair without a colon or a
				// repeated key throws out of this method, because of the param[1] index and
				// Dictionary.Add.
				var dataSplit = modelInfo.Split(';');
				foreach (var row in dataSplit)
				{
					var param = row.Split(':');
					modelValues.Add(param[0], param[1]);
				}
				_manufacturer = modelValues.GetValueOrDefault("Manufacturer", _manufacturer);
				_model = modelValues.GetValueOrDefault("Model", _model);
				_serialNumber = modelValues.GetValueOrDefault("Serial", ""); 
				
			}
			else { Log.Write(LR.Get("Error fetching device information"), Log.LogType.Error); }

		}
	}
}
