/*
 * Wraps a PointMobile handheld for the shared MobileComputer base. It builds a device ID from the
 * driver serial number and a registry model name, and creates a Bluetooth interface on first use.
 * It also owns one PM260Scanner, which opens the decode API, configures it and hands it to
 * PM260Settings for symbology control. Decoded scans arrive through the decoder's OnScanned event
 * and are passed to the base scanner on a separate thread.
 */
using System;
using System.Diagnostics;
using System.Text;
using DeviceApi;
using DecodeApi.net;
using Alnotor;
using Alnotor.Common;
using Alnotor.Barcoding;
using System.Runtime.InteropServices;
using Microsoft.WindowsCE.Forms;
using Microsoft.Win32;
using Microsoft.WindowsMobile.SharedSource.Bluetooth;
using System.Threading;
using System.Runtime.CompilerServices;

namespace Alnotor.Warehouse.Compact
{
	public class PM260MobileComputer : MobileComputer
	{
		public override BarcodeScanner Scanner
		{
			get { return _scanner; }
		}

		private string _strDeviceId;

		/// <summary>
		/// The result is cached in _strDeviceId. Once it is non-empty, later calls return it
		/// without touching the driver or the registry.
		/// </summary>
		public override string GetDeviceId()
		{
			if (!String.IsNullOrEmpty(_strDeviceId))
				return _strDeviceId;
			
			int size = 260;
			IntPtr ptr = Marshal.AllocHGlobal(size);

			CDeviceApi deviceApi = new CDeviceApi();
			bool success = deviceApi.aDeviceGetSerialNumber(ptr, (uint) size);

			// The prefix stays PM260 unless the registry OrigName contains PM200 or PM450. A
			// missing Ident key makes OpenSubKey return null, and the resulting exception is
			// swallowed, so the default prefix remains.
			string devIdPref = "PM260";
			try
			{
				RegistryKey regkey = Registry.LocalMachine.OpenSubKey("Ident", false);
				string strOrigName = regkey.GetValue("OrigName", "PM260") as string;
				if (strOrigName.IndexOf("PM200") >= 0)
					devIdPref = "PM200";
				else if (strOrigName.IndexOf("PM450") >= 0)
					devIdPref = "PM450";
			}
			catch { }

			if (success)
			{
				byte[] terminator = new byte[size];
				Marshal.Copy(ptr, terminator, 0, size);
				Marshal.FreeHGlobal(ptr);

				// For example, an OrigName containing PM450 gives "PM450-" followed by the text
				// Helper.GetString builds from the serial buffer, and CleanupDeviceId is then
				// applied to the whole string.
				_strDeviceId = devIdPref + "-" + Helper.GetString(terminator);
				_strDeviceId = this.CleanupDeviceId(_strDeviceId);
			}
			else
				_strDeviceId = LR.Get("Couldn't get the PointMobile device code");
			return _strDeviceId;
		}

		/// <summary>
		/// Field initializers run before the constructor body, so creating a PM260MobileComputer
		/// already opens and configures the scanner.
		/// </summary>
		private PM260Scanner _scanner = new PM260Scanner();

		public PM260MobileComputer()
		{
		}

		#region Bluetooth support

		private BluetoothInterface _bluetooth;

		public override BluetoothInterface Bluetooth
		{
			get
			{
				// The interface is created on first access and reused afterwards. Once the
				// disposing flag is set, the getter stops creating one.
				if (_bluetooth == null && !disposing)
				{
					_bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
				}
				return _bluetooth;
			}
		}

		private bool disposing;

		#endregion

	}

	class PM260Scanner : BarcodeScanner
	{
		private CDecodeApi _decode;

		private PM260Settings settings;

		internal CDecodeApi Decode { get { return _decode; } }
		
		// Barcode Reader
		public PM260Scanner()
		{
			uint retValue = 0;

			Process process;
			process = ToolHelp.GetProcess("ScanWedge.exe");
			if (process != null)
				process.Kill();

			_decode = new CDecodeApi();

			// These driver setters report success as 1. Any other value is only logged, and
			// construction continues.
			retValue = _decode.aDecodeSetBeepEnable(1);
			if (retValue != 1)
				Log.Write("aDecodeSetBeepEnable failed: " + retValue);
			retValue = _decode.aDecodeSetLedEnable(1);
			if (retValue != 1)
				Log.Write("aDecodeSetLedEnable failed: " + retValue);
			retValue = _decode.aDecodeSetTriggerMode(0);
			if (retValue != 1)
				Log.Write("aDecodeSetTriggerMode failed: " + retValue);

			_decode.OnScanned += new ScannerEventHandler(_decode_OnScanned);
			// Settings is created last because its constructor reads Decode, which must already
			// hold the opened decoder.
			settings = new PM260Settings(this);
		}

		void _decode_OnScanned(string data, uint nLen, uint barType, int err)
		{
			// Scans with a nonzero error are dropped. Only device type 24, the code PM260Settings
			// maps to UPCE, is translated, and every other type is reported as Unknown.
			if (err != 0)
				return;
			string strBarcode = data;
			BarcodeType type = BarcodeType.Unknown;
			
			#region Barcode Type Conversion

			if (barType == 24)
				type = BarcodeType.UPCE;

			#endregion

			// The base event is raised on a new thread, so the decoder callback returns without
			// waiting for scan handlers.
			new Thread(() =>
			{
				base.OnScan(strBarcode, type);
			}).Start();
		}

		public override bool IsTurnedOn { get { return fTurnedOn; } }

		private bool fTurnedOn;

		// Turn Barcode Reader OFF
		public override void TurnOff()
		{
			uint retValue = _decode.aDecodeSetTriggerEnable(0);
			if (retValue != 1)
				Log.Write("TurnOff::aDecodeSetTriggerEnable(0): " + retValue);
			// The flag follows the request even when the driver call fails, so IsTurnedOn reports
			// the last call made rather than the device's state.
			fTurnedOn = false;
		}
		// Turn Barcode Reader ON
		public override void TurnOn()
		{
			uint retValue = _decode.aDecodeSetTriggerEnable(1);
			if (retValue != 1)
				Log.Write("TurnOn::aDecodeSetTriggerEnable(1): " + retValue);
			fTurnedOn = true;
		}

		// Disposes resources, closes Barcode Reader
		public override void Dispose()
		{
			if (_decode != null)
			{
				// A new delegate for the same method and instance compares equal, so this removes
				// the handler added in the constructor.
				_decode.OnScanned -= new ScannerEventHandler(_decode_OnScanned);
				_decode.Close();
			}
			base.Dispose();
		}

		public override void BackupSymbologySettings()
		{
			settings.Backup();
		}

		public override void RestoreSymbologySettings()
		{
			settings.Restore();
		}

		public override void EnableDefaultBarcodeTypes()
		{
			settings.ResetSettings();
		}

		public override void EnableBarcodeType(Alnotor.Barcoding.BarcodeType type, bool enableOnlyThis)
		{
			if (enableOnlyThis)
			{
				settings.BarcodeOneExceptAll(type, true);
			}
			else
			{
				settings.BarcodeEnable(type, true);
			}
		}

		public override void DisableBarcodeType(BarcodeType type)
		{
			settings.BarcodeEnable(type, false);
		}
	}
}
