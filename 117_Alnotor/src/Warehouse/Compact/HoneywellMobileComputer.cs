/*
 * Represents the Honeywell terminal to the rest of the app. It builds the barcode scanner up front
 * and adds a camera only when that scanner is not a laser. It creates the buzzer-based audio
 * player and the Bluetooth interface lazily. The device id is read from the unit's serial number,
 * with the model used only in failure text, and cached once it succeeds. Dispose shuts down the
 * scanner and camera and blocks any later Bluetooth creation.
 */
using System;
using System.Runtime.InteropServices;

namespace Alnotor.Warehouse.Compact
{
    public class HoneywellMobileComputer : MobileComputer
	{
        private HoneywellAudio audioPlayer;

        BluetoothInterface _bluetooth;
        private bool disposing;

        HoneywellScanner scanner;

        Camera camera;

        public HoneywellMobileComputer()
            : base()
		{
            scanner = new HoneywellScanner();
            // Camera wraps the same scanner object. On laser units camera stays null, so
            // PhotoImager returns null.
            if (!scanner.IsLaser)
                camera = new Camera(scanner);
		}

		/// <summary>
		/// Empty means not yet read. Failure results are never stored here, so each failed call
		/// repeats the native reads.
		/// </summary>
		private string cacheDevId = "";
		public override string GetDeviceId()
        {
            if (!string.IsNullOrEmpty(cacheDevId)) {
                return cacheDevId;
            }

            string model = "";
            // 64 bytes holds 32 UTF-16 characters. PtrToStringUni reads the Unicode string the
            // native call writes, up to its terminator.
            IntPtr buf = Marshal.AllocHGlobal(64);
            try
            {
                if (UnitApi.Functions.GetModelName(buf, 64))
                {
                    model = Marshal.PtrToStringUni(buf);
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the Honeywell terminal model"), ex);
                // On an exception the caller receives this localized error text in place of an id.
                return LR.Get("Couldn't get the Honeywell terminal model");
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }

            string serialNumber = "";
            buf = Marshal.AllocHGlobal(64);
            try
            {
                if (UnitApi.Functions.GetMFGSerialNum(buf, 64))
                {
                    serialNumber = Marshal.PtrToStringUni(buf);
                }
            }
            catch (Exception ex)
            {
                Log.Write(LR.Get("Couldn't get the serial number of the Honeywell 5100 terminal"), ex);
                return LR.Get("Couldn't get the serial number of the Honeywell 5100 terminal");
            }
            finally
            {
                Marshal.FreeHGlobal(buf);
            }

            serialNumber = serialNumber.Trim();
            if (string.IsNullOrEmpty(serialNumber))
                return LR.Get("Couldn't get the Honeywell serial number") + model;

            // Example: a serial of " 12345 " trims to "12345" and becomes "H5100-12345" before
            // CleanupDeviceId runs.
            cacheDevId = "H5100-" + serialNumber;
            cacheDevId = CleanupDeviceId(cacheDevId);
            return cacheDevId;
        }

        public override AudioPlayer AudioPlayer
        {
            get
            {
                if (this.audioPlayer == null)
                    this.audioPlayer = new HoneywellAudio();
                return this.audioPlayer;
            }
        }

        public override BluetoothInterface Bluetooth
        {
            get
            {
                // Once Dispose has set disposing, no new interface is created, and null is
                // returned if none existed yet.
                if (_bluetooth == null && !disposing)
                    _bluetooth = new Microsoft.WindowsMobile.SharedSource.Bluetooth.BluetoothInterface();
                return _bluetooth;
            }
        }

        public override BarcodeScanner Scanner
        {
            get { return scanner; }
        }

        public override PhotoImager PhotoImager
        {
            get { return camera; }
        }

        public override void Dispose()
        {
            if (scanner != null)
                scanner.Dispose();
            if (camera != null)
                camera.Dispose();
            // This is set after the scanner and camera are disposed and before base.Dispose runs.
            disposing = true;
            base.Dispose();
        }

    }
}
