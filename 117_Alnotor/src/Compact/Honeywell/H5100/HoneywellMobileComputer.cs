/*
 * Acts as the device object for this terminal: it creates the barcode scanner and, only when that
 * scanner is not a laser, a Camera. It also stores itself as the static Current, through which
 * Camera reaches the scanner library object. GetDeviceId reads the model and the serial number
 * through native calls into unmanaged buffers. It accepts only model O5100, and it returns and
 * caches an ID built from the trimmed serial. Each failure returns a message string instead of
 * throwing and is not cached, so later calls try again.
 */
using System;
using System.Runtime.InteropServices;
using Alnotor.CompactForms;
using Alnotor.Warehouse.Compact;

namespace Alnotor.Compact.Honeywell.H5100
{
	public class HoneywellMobileComputer : MobileComputer
	{
		/// <summary>
		/// Holds the most recently constructed instance; it is null until the first constructor
		/// runs.
		/// </summary>
		private static HoneywellMobileComputer current = null;
		private HoneywellScanner scanner;
		private string cacheDevId = "";
		private HoneywellAudio audioPlayer = null;
		private Camera cam = null;

		public HoneywellMobileComputer()
		{
			scanner = new HoneywellScanner();
			// With a laser scanner, cam stays null, so PhotoImager returns null.
			if (!scanner.IsLaser)
				cam = new Camera();
			
			current = this;
		}

		public static HoneywellMobileComputer Current
		{
			get { return current; }
		}

		public override string GetDeviceId()
		{
			if (!string.IsNullOrEmpty(cacheDevId))
				return cacheDevId;

			string s = "";

			// The unmanaged buffer is always released in finally, even when the native call
			// throws.
			IntPtr str = Marshal.AllocHGlobal(64);
			try
			{
				if (UnitApi.Functions.GetModelName(str, 64))
					s = Marshal.PtrToStringUni(str);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось получить модель терминала Honeywell", ex);
				return "Не удалось получить модель терминала Honeywell";
			}
			finally
			{
				Marshal.FreeHGlobal(str);
			}

			// Any other model name, including the empty string left by a failed read, is rejected.
			if (s != "O5100")
			{
				Log.Write("Неверная модель терминала " + s + " != O5100");
				return "Длл не подходит к этой модели терминала";
			}

			string serial = "";
			str = Marshal.AllocHGlobal(64);
			try
			{
				if (UnitApi.Functions.GetMFGSerialNum(str, 64))
					serial = Marshal.PtrToStringUni(str);
			}
			catch (Exception ex)
			{
				Log.Write("Не удалось получить серийный номер терминала Honeywell 5100", ex);
				return "Не удалось получить серийный номер терминала Honeywell 5100";
			}
			finally
			{
				Marshal.FreeHGlobal(str);
			}

			serial = serial.Trim();
			// E.g. a serial of " 12345 " is cached as "H5100-12345"; an empty serial is not
			// cached.
			if (!string.IsNullOrEmpty(serial))
			{
				cacheDevId = "H5100-" + serial;
				return cacheDevId;
			}

			return "Не удалось получить серийный номер Honeywell " + s;
		}

		public override AudioPlayer AudioPlayer
		{
			get 
			{
				// Created lazily on first access and reused afterwards.
				if (audioPlayer == null)
					audioPlayer = new HoneywellAudio();
				return audioPlayer; 
			}
		}

		public override BarcodeScanner Scanner
		{
			get { return scanner; }
		}

		public HoneywellScanner HScanner
		{
			get { return scanner; }
		}

		public override PhotoImager PhotoImager
		{
			get { return cam; }
		}
	}
}
