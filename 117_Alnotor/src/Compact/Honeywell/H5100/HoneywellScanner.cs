/*
 * Wraps the vendor scanner library object that reads barcodes; Camera also uses it for imaging.
 * Construction creates the object, applies default symbology settings once per device (tracked by
 * a ScanParams registry value), turns off beep, auto-scan and continuous mode, and leaves the
 * scanner disabled. TurnOn subscribes to OnScanned and enables the scanner. A good scan disables
 * it again, may reformat the data through Ean128.Format, sounds the buzzer and raises OnScan, so
 * each TurnOn delivers at most one scan. IsLaser queries the scanner type once and caches it.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Honeywell.H5100
{
	/// <summary>
	/// Режимы светия лазера / подсвечивания сканируемого изображения
	/// при функционировании имаджера
	/// </summary>
	public enum SCANLIGHTSMODE :int
	{
		/// <summary>
		/// Выключено
		/// </summary>
		SCANLIGHTSMODE_OFF=0,
		/// <summary>
		/// Включена только подсветка изображения
		/// </summary>
		SCANLIGHTSMODE_ILLUM_ONLY_ON=1,
		/// <summary>
		/// Включен только лазерный указатель
		/// </summary>
		SCANLIGHTSMODE_AIMER_ONLY_ON=2,
		/// <summary>
		/// Включены и подсветка изображения, и лазерный указатель
		/// </summary>
		SCANLIGHTSMODE_ON=3,
	}

	public class HoneywellScanner : BarcodeScanner
	{
		/// <summary>
		/// Null until Initialize succeeds and again after Dispose.
		/// </summary>
		private BCD.net.CBScanner scanner = null;

		private bool turnedOn = false;
		/// <summary>
		/// Null means the type has not been read successfully yet.
		/// </summary>
		private bool? islaser = null;

		[DllImport("BCDCore.dll", SetLastError = true)]
		internal static extern void BcdSetContinuousMode(bool v);

		[DllImport("BCDCore.dll", SetLastError = true)]
		internal static extern void BcdSetBarFlag(int nBarType, int param, bool bEnable);

		public HoneywellScanner()
		{
			Initialize();
		}

		public BCD.net.CBScanner CBScanner { get { return scanner; } }

		public bool IsLaser
		{
			get
			{
				if (islaser.HasValue)
					return islaser.Value;

				IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)));
				try
				{
					bool success = UnitApi.Functions.GetScannerType(ptr);
					int devid = Marshal.ReadInt32(ptr);
					// Device type 0x0e or 0x14 counts as laser; any other value counts as imager.
					if (devid == 0x0e || devid == 0x14)
						islaser = true;
					else
						islaser = false;
					return islaser.Value;
				}
				catch
				{
					Log.Write("Не удалось точно получить тип сканера, имаджер или лазерный.");
					// An error returns true without caching, so the next access queries again.
					return true;
				}
				finally
				{
					Marshal.FreeHGlobal(ptr);
				}
			}
		}

		private bool Initialize()
		{
			// Makes Initialize idempotent, which lets TurnOn retry after a failed construction.
			if (scanner != null)
				return true;

			try
			{
				scanner = new BCD.net.CBScanner();
				SetDefaultParams();
				scanner.EnableBeep(false);
				scanner.EnableAutoScan(false);
				BcdSetContinuousMode(false);
				scanner.Enable(false);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось активировать сканер Honeywell 5100", ex);
				return false;
			}

			return true;
		}

		private void SetDefaultParams()
		{
			OpenNETCF.Win32.RegistryKey rkey = null;
			try
			{
				rkey = OpenNETCF.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Apps\\Alnotor ZalvaVik", true);
				if (rkey != null)
				{
					// A value above 0 means defaults were already applied on this device; a
					// missing key or a read error falls through and applies them.
					int ver = (int)rkey.GetValue("ScanParams", 0);
					if (ver > 0)
						return;
				}
			}
			catch
			{ }

			try
			{
				// Laser and imager scanners get different symbology settings, with the numeric ids
				// and flags passed as given.
				if (IsLaser)
				{
					// ============================================================================
					// ENABLE CODE 128, CODE 39 & EAN 128 WITH FULL ASCII
					// ============================================================================
					scanner.EnableBarcode(4, true); //enable code128
					BcdSetBarFlag(4, 0x00000004, true);
					scanner.EnableBarcode(3, true); //enable code39
					BcdSetBarFlag(3, 0x00000004, true);
					scanner.EnableBarcode(1, true); //enable ean128
					BcdSetBarFlag(1, 0x00000004, true);
				}
				else
				{
					scanner.EnableBarcode(19, false); //disable i25
					BcdSetBarFlag(10, 0x00000000, true);
					scanner.EnableBarcode(9, true); //enable EAN-13
					BcdSetBarFlag(9, 0, true);
				}

				try
				{
					// The flag is written only after the settings above raised no exception; if
					// writing it fails, the defaults are applied again on the next start.
					if (rkey == null)
						rkey = OpenNETCF.Win32.Registry.LocalMachine.CreateSubKey("SOFTWARE\\Apps\\Alnotor ZalvaVik");
					rkey.SetValue("ScanParams", 1, OpenNETCF.Win32.RegistryValueKind.DWord);
				}
				catch
				{ }
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось установить настройки по умолчанию для сканера Honeywell 5100", ex);
			}
		}

		private void scanner_OnScanned(string strScanData, uint nLen, int barType, int errCode)
		{
			// Bad or blank scans are ignored and the scanner stays enabled for another attempt.
			if (errCode != 0 || strScanData == null || strScanData.Trim() == "")
			{
				// bad scan
			}
			else
			{
				// Disabling before delivering the data limits each TurnOn to one scan.
				TurnOff();

				// The bar type compared against depends on the scanner kind; Ean128.Format's
				// result replaces the data only when it is non-empty.
				int asciiType = 0;
				if (IsLaser)
					asciiType = 8;
				else
					asciiType = 40;

				if (barType == asciiType)
				{
					string ean = Barcoding.Ean128.Format(strScanData);
					if (!string.IsNullOrEmpty(ean))
						strScanData = ean;
				}

				// звук при сканировании
				UnitApi.Functions.PlayBuzzer(_BUZZER_VOLUME.BUZZER_VOLUME_LOUD, _BUZZER_SCALE.BUZZER_SCALE_C5, 60);

				OnScan(strScanData);
			}
		}

		public override bool IsTurnedOn
		{
			get { return turnedOn; }
		}

		public override void TurnOn()
		{
			if (turnedOn)
				return;

			// Initialize may have failed in the constructor, so it is retried here; on failure
			// TurnOn returns with turnedOn still false.
			bool ok = Initialize();
			if (!ok)
				return;

			try
			{
				scanner.OnScanned += new BCD.net.ScannerEventHandler(scanner_OnScanned);
				// Imager-only setup, applied on each TurnOn.
				if (!IsLaser)
				{
					scanner.SetScanImageMode(0);
					scanner.SetScanLightsMode((int)SCANLIGHTSMODE.SCANLIGHTSMODE_ON);
				}
				scanner.Enable(true);
				turnedOn = true;
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось активировать сканер на Honeywell 5100", ex);
			}
		}

		public override void TurnOff()
		{
			// A no-op when off or when no scanner exists; if disabling throws, turnedOn stays
			// true.
			if (!turnedOn || scanner == null)
				return;

			try
			{
				scanner.Enable(false);
				scanner.OnScanned -= new BCD.net.ScannerEventHandler(scanner_OnScanned);
				turnedOn = false;
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось деактивировать сканер на Honeywell 5100", ex);
			}
		}

		/// <summary>
		/// Each cleanup step has its own try, so a failure in one does not skip the rest;
		/// afterwards scanner is null, and a later Initialize would create a new one.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();

			if (scanner != null)
			{
				try
				{
					scanner.Enable(false);
				}
				catch
				{ }
				scanner.OnScanned -= new BCD.net.ScannerEventHandler(scanner_OnScanned);
				try
				{
					scanner.Close();
				}
				catch
				{ }
				try
				{
					((System.ComponentModel.Component)scanner).Dispose();
				}
				catch
				{ }
				scanner = null;
			}
		}
	}
}
